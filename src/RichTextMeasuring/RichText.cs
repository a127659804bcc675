/*
 * Holds an ordered list of paragraph objects of type KrE5, together with a size and line-height
 * options. Each paragraph gets a vertical offset equal to the running sum of the heights of the
 * paragraphs before it. Changing Width or Height replaces Size, which pushes the new width to
 * every paragraph through RrE8.lI53 and then restacks all offsets. Inserting or removing
 * paragraphs restacks offsets from the changed index onward. GetCommonProperties and
 * MergeProperties narrow a DxTextProps mask to the properties that all compared runs share, and
 * ApplyProperties writes a format into runs, then reapplies widths and offsets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FHt;
using Quaratia.Platform.RichTextServices;
using SharpDX.DirectWrite;
using Quaratia.Platform.Win32.Direct2d.Text;
using DirectXInterop;
using CiN;
using crEI;
using orEo;
using jrE7;
using HrEf;
using LrEU;
using xrnm;
using DrEi;
using qrE3;
using H5N;
using FrEt;

namespace RichTextMeasuring
{
    public class RichText : qrE9, IDisposable
    {
        #region Nested Types

        /// <summary>
        /// List wrapper that disposes paragraphs when they are replaced through the indexer or
        /// dropped by RemoveRange; Add, AddRange, Insert and InsertRange only store them.
        /// </summary>
        public class ParagraphCollection : IEnumerable<KrE5>
        {
            private readonly List<KrE5> items;
            public KrE5 this[int index]
            {
                get
                {
                    return items[index];
                }
                set
                {
                    // The replaced paragraph is disposed before the new one is stored, so the
                    // collection stays the owner of what it holds; an empty (null) slot is
                    // skipped.
                    KrE5 previous = items[index];
                    if (previous != null)
                    {
                        previous.Dispose();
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
                // Clear passes the list to FHt.jHD.f2E8 before emptying it, and RichText.Dispose
                // relies on this path.
                FHt.jHD.f2E8<KrE5>(items);
                items.Clear();
            }
            public void Add(KrE5 par)
            {
                items.Add(par);
            }
            public void AddRange(IEnumerable<KrE5> paragraphs)
            {
                items.AddRange(paragraphs);
            }
            public IEnumerator<KrE5> GetEnumerator()
            {
                return items.GetEnumerator();
            }
            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
            internal void Insert(int index, KrE5 newPar)
            {
                items.Insert(index, newPar);
            }
            internal void InsertRange(int index, List<KrE5> paragraphs)
            {
                items.InsertRange(index, paragraphs);
            }
            internal void RemoveRange(int index, int count)
            {
                // Disposes items index through index + count - 1 before removing them, so the
                // range must lie within the list.
                for (int i = 0; i < count; i++)
                {
                    items[index + i].Dispose();
                }
                items.RemoveRange(index, count);
            }
            public ParagraphCollection()
            {
                items = new List<KrE5>();
            }
        }
        #endregion

        private bool clipEnabled;
        public bool IsClipEnabled
        {
            get
            {
                return clipEnabled;
            }
            set
            {
                clipEnabled = value;
            }
        }

        private LineHeightOptions lineHeightOptions;
        public LineHeightOptions LineHeightOptions
        {
            get
            {
                return lineHeightOptions;
            }
            set
            {
                lineHeightOptions = value;
            }
        }
        #region IReadonlyText
        private readonly ParagraphCollection paragraphs;
        public ParagraphCollection Paragraphs
        {
            get
            {
                return paragraphs;
            }
        }
        public int ParagraphsCount
        {
            get
            {
                return Paragraphs.Count;
            }
        }
        public KrE5 LastParagraph
        {
            get
            {
                // With no paragraphs this reads index -1 and the List indexer throws, so callers
                // need at least one paragraph.
                var a = Paragraphs;
                return a[a.Count - 1];
            }
        }
        public bool IsEmpty
        {
            get
            {
                // Exactly one paragraph whose yFXb() is 0 counts as empty; zero paragraphs, or two
                // or more, never do.
                if (Paragraphs.Count != 1)
                {
                    return false;
                }
                else
                {
                    var b = Paragraphs[0];

                    return b.yFXb() == 0;
                }
            }
        }

        private wrnp size;
        public wrnp Size
        {
            get
            {
                return size;
            }
            // Widths are pushed first and offsets summed afterwards, so offsets use heights read
            // after the new width is in place.
            private set
            {
                size = value;
                UpdateParagraphWidths();
                UpdateParagraphOffsets(0);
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
                // Only the width changes; the current height is carried into the new size.
                var a = Size;
                Size = (wrnp)(value, a.Height);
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
                // Only the height changes; the current width is carried into the new size.
                var a = Size;
                Size = (wrnp)(a.Width, value);
            }
        }
        IEnumerable<TrED> qrE9.Paragraphs
        {
            get
            {
                return Paragraphs;
            }
        }

        public TextPosition End
        {
            get
            {
                // The end position pairs the last paragraph index with that paragraph's yFXb();
                // like LastParagraph, it needs a non-empty collection.
                return (TextPosition)(Paragraphs.Count - 1, LastParagraph.yFXb());
            }
        }
        #endregion

        private void UpdateParagraphWidths()
        {
            using (var enumerator = Paragraphs.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    // The float cast narrows the double width for each paragraph.
                    RrE8.lI53(enumerator.Current, (float)Width);
                }
            }
        }
        public KrE5 this[int line]
        {
            get
            {
                return Paragraphs[line];
            }
        }
        private RichText()
        {
            paragraphs = new ParagraphCollection();
            // Default 500 by 500 size; Create overwrites both values.
            size = (wrnp)(500d, 500d);
        }
        public static RichText CreateEmpty(LineHeightOptions lineHeightOptions)
        {
            // Builds a text holding one paragraph from an empty string, 500 wide and
            // float.MaxValue high.
            return Create(new P5x.t5b(new B5e[] { new B5e("", (qrr0.BrrQ)null) }), 500, null, lineHeightOptions, float.MaxValue);
        }
        /// <summary>
        /// source must be a P5x.t5b, since the cast below fails for any other type. The width is
        /// set while the collection is still empty, so no paragraph is resized here.
        /// </summary>
        public static RichText Create(object source, double width, object fontOptions, LineHeightOptions lineHeightOptions, double height = float.MaxValue)
        {
            RichText d = new RichText();
            d.Width = width;
            d.Height = height;
            d.LineHeightOptions = lineHeightOptions;

            var b = ((P5x.t5b)source).Tq1O();
            // Tq1O() and oq1Y() run before Paragraphs is read, so the list used below is the one
            // they produce.
            b.oq1Y();
            List<B5e> c = b.Paragraphs;

            for (int i = 0; i < c.Count; i++)
            {
                // Each paragraph is created with this RichText as its owner and filled with
                // default(wrnp) as its size. Add stores it without computing offsets.
                KrE5 par = new KrE5(d);
                par.iIsx(c[i], default(wrnp));
                d.Paragraphs.Add(par);
            }
            return d;
        }

        public void RemoveParagraphs(int index, int count)
        {
            // Each paragraph in the range gets KIs6 with default arguments and is disposed. The
            // collection's RemoveRange then disposes the same range again before removing it.
            for (int c = 0; c < count; c++)
            {
                KrE5 par = Paragraphs[c + index];
                par.KIs6(default(Kie?), false, null, false);
                par.Dispose();
            }
            Paragraphs.RemoveRange(index, count);
            // Offsets are restacked from index, which now holds the first paragraph after the
            // removed ones. If index equals the new count, only the preceding paragraph is read.
            UpdateParagraphOffsets(index);
        }
        public void InsertParagraph(int index, B5e content, wrnp size = default(wrnp))
        {
            KrE5 par = new KrE5(this);
            // A null content leaves the new paragraph without an iIsx call.
            if (content != null)
            {
                par.iIsx(content, size);
            }
            Paragraphs.Insert(index, par);
            UpdateParagraphOffsets(index);
        }
        public void InsertParagraphs(int index, IEnumerable<B5e> contents)
        {
            // All new paragraphs are built before any is inserted, so the collection changes once
            // and offsets are restacked once from index.
            List<KrE5> list = new List<KrE5>();

                foreach (var item in contents)
                {
                    KrE5 par2 = new KrE5(this);
                    par2.iIsx(item, default(wrnp));
                    list.Add(par2);
                }

            Paragraphs.InsertRange(index, list);
            UpdateParagraphOffsets(index);
        }

        public int IndexOf(KrE5 par)
        {
            return FHt.jHD.O21y<KrE5>(Paragraphs, par);
        }
        /// <summary>
        /// Restacks offsets from fromIndex. For fromIndex &gt; 0, the start is the previous
        /// paragraph's XFXZ() plus its height. Example: if paragraph 1 reports 20 and height 30,
        /// then paragraph 2 gets 50, and a paragraph 2 of height 10 puts paragraph 3 at 60.
        /// </summary>
        public void UpdateParagraphOffsets(int fromIndex = 0)
        {
            double y = 0.0;
            if (fromIndex > 0)
            {
                KrE5 par = Paragraphs[fromIndex - 1];
                y = par.XFXZ() + par.XFXE().Height;
            }

            for (int i = fromIndex; i < Paragraphs.Count; i++)
            {
                KrE5 par2 = Paragraphs[i];
                // Offsets are narrowed to float when stored, but summed in double.
                par2.AIxg((float)y);
                y = y + par2.XFXE().Height;
            }
        }

        /// <summary>
        /// Intersects formatting over the given paragraph ranges. dxpar carries over between
        /// paragraphs, so every run is compared against the first layout seen overall.
        /// </summary>
        public MaskedFormat GetCommonProperties(IEnumerable<(int Paragraph, Kie Range)> ranges)
        {
            OrEd dxpar = null;
            var dxpr = DxTextProps.All;
            foreach ((int paragraph, Kie paragraphRange) in ranges)
            {
                KrE5 par = this[paragraph];
                Kie range = paragraphRange;
                // When l29X is 0, the range is rebuilt from B29v - 1 (floored at 0) with 0 as the
                // second part, so B29v 5 becomes (4, 0) and B29v 0 becomes (0, 0).
                if (range.l29X == 0)
                {
                    range = (Kie)(Math.Max(range.B29v - 1, 0), 0);
                }
                (dxpar, dxpr) = MergeProperties(FHt.jHD.Select<(Kie, OrEd), OrEd>(par.tIsM(range), run =>
                {
                    var layout = run.Item2;
                    // Each run's layout takes the paragraph's ListInfo before merging, so the
                    // ListInfo check compares paragraphs rather than runs.
                    layout.ListInfo = par.ListInfo;
                    return layout;
                }), dxpar, dxpr);
                // Once no property is left in common, the remaining ranges are skipped.
                if (qrE3.irEG.None(dxpr))
                {
                    return (MaskedFormat)(dxpar, DxTextProps.None);
                }
            }
            return (MaskedFormat)(dxpar, dxpr);
        }
        /// <summary>
        /// When initial is null, the first layout becomes the reference without any comparison;
        /// otherwise every layout is compared. The reference never changes after that. An empty
        /// sequence returns initial and props unchanged.
        /// </summary>
        public static (OrEd, DxTextProps) MergeProperties(IEnumerable<OrEd> layouts, OrEd initial = null, DxTextProps props = DxTextProps.All)
        {
            DxTextProps dxpr = props;
            OrEd dxpar = initial;
            bool dontC = initial == null;
                foreach (var item in layouts)
                {
                    if (dontC)
                    {
                        dxpar = item;
                    }
                    else
                    {
                        // Each check runs only while its flag is still set in the mask, and a
                        // mismatch replaces the mask through the paired method, so a cleared
                        // property is not tested again.
                        if (dxpr.gIAJ() && item.GIAa() != dxpar.GIAa())
                        {
                            dxpr = dxpr.YIAk();
                        }
                        // Doubles are compared with a 1e-05 tolerance, so sizes 12.0 and 12.000001
                        // count as equal.
                        if (qrE3.irEG.FontSize(dxpr) && !global::MathUtilities.MathExtensions.IsClose(item.FontSize, dxpar.FontSize, 1e-05))
                        {
                            dxpr = dxpr.UIAA();
                        }
                        if (qrE3.irEG.FontWeight(dxpr) && item.FontWeight != dxpar.FontWeight)
                        {
                            dxpr = dxpr.hIA6();
                        }
                        if (qrE3.irEG.FontStretch(dxpr) && item.FontStretch != dxpar.FontStretch)
                        {
                            dxpr = dxpr.gIAs();
                        }
                        if (qrE3.irEG.FontStyle(dxpr) && item.FontStyle != dxpar.FontStyle)
                        {
                            dxpr = dxpr.XIAx();
                        }
                        if (qrE3.irEG.Color(dxpr) && item.Color != dxpar.Color)
                        {
                            dxpr = dxpr.aIA9();
                        }
                        if (qrE3.irEG.Hyperlink(dxpr) && item.Hyperlink != dxpar.Hyperlink)
                        {
                            dxpr = dxpr.AIAm();
                        }
                        if (dxpr.vIA4() && item.XI6r() != dxpar.XI6r())
                        {
                            dxpr = dxpr.YIAU();
                        }
                        if (dxpr.YIAd() && item.kI6G() != dxpar.kI6G())
                        {
                            dxpr = dxpr.hIAQ();
                        }
                        if (qrE3.irEG.CharacterSpacing(dxpr) && !global::MathUtilities.MathExtensions.IsClose(item.CharacterSpacing, dxpar.CharacterSpacing, 1e-05))
                        {
                            dxpr = dxpr.nIAL();
                        }
                        if (qrE3.irEG.TextBaseline(dxpr) && item.TextBaseline != dxpar.TextBaseline)
                        {
                            dxpr = dxpr.eIAh();
                        }
                        if (qrE3.irEG.LineSpacing(dxpr) && !global::MathUtilities.MathExtensions.IsClose(item.LineSpacing, dxpar.LineSpacing, 1e-05))
                        {
                            dxpr = dxpr.sIAo();
                        }
                        if (qrE3.irEG.HorizontalAlignment(dxpr) && item.HorizontalAlignment != dxpar.HorizontalAlignment)
                        {
                            dxpr = dxpr.gIAf();
                        }
                        if (qrE3.irEG.ListInfo(dxpr) && item.ListInfo != dxpar.ListInfo)
                        {
                            dxpr = dxpr.xIAK();
                        }
                        // Returns as soon as the mask is empty, since later layouts cannot set
                        // flags again.
                        if (qrE3.irEG.None(dxpr))
                        {
                            return (dxpar, DxTextProps.None);
                        }
                    }
                    dontC = false;
                }
            return (dxpar, dxpr);
        }
        public void ApplyProperties(MaskedFormat props, IEnumerable<(int Paragraph, Kie Range)> ranges = null)
        {
            // With ranges given, only the listed paragraphs and runs receive the format, and each
            // touched paragraph gets its width pushed again.
            if (ranges != null)
            {
                foreach ((int paragraph, Kie range) in ranges)
                {
                    KrE5 par = Paragraphs[paragraph];
                    using (var runs = par.RIsa(range).GetEnumerator())
                    {
                        var c = runs;
                        while (c.MoveNext())
                        {
                            par.IIsK(props, c.Current.TIlK());
                        }
                    }
                    RrE8.lI53(par, (float)Width);
                }
            }
            else
            {
                using (var enumerator = Paragraphs.GetEnumerator())
                {
                    var mem = enumerator;
                    while (mem.MoveNext())
                    {
                        KrE5 dxpar = mem.Current;
                        // A paragraph whose yFXb() is 0 still receives the format, through the
                        // range TextRange(0, 0), instead of being walked run by run.
                        if (dxpar.yFXb() == 0)
                        {
                            dxpar.IIsK(props, new TextRange(0, 0));
                        }
                        else
                        {
                            // Passing null to RIsa walks the runs of the whole paragraph.
                            using (var runs = dxpar.RIsa(null).GetEnumerator())
                            {
                                var c = runs;
                                while (c.MoveNext())
                                {
                                    dxpar.IIsK(props, c.Current.TIlK());
                                }
                            }
                        }
                        RrE8.lI53(dxpar, (float)Width);
                    }
                }
            }
            // All offsets are restacked from index 0 after the formatting, in both branches.
            UpdateParagraphOffsets();
        }
        public void UpdateOffsetsFrom(KrE5 par)
        {
            // The index comes from FHt.jHD.O21y, and the restack starts at that paragraph.
            UpdateParagraphOffsets(FHt.jHD.O21y<KrE5>(Paragraphs, par));
        }
        public void RefreshParagraphs()
        {
            using (var enumerator = Paragraphs.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    // Calls SIsv on every paragraph in order, with no width or offset update
                    // afterwards.
                    enumerator.Current.SIsv();
                }
            }
        }
        public void Dispose()
        {
            // Disposal goes through ParagraphCollection.Clear, which hands the paragraphs to f2E8
            // and then empties the list.
            Paragraphs.Clear();
        }
    }
}
