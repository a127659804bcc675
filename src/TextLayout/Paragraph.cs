/*
 * Holds one paragraph of styled text as an ordered list of runs, with paragraph-wide settings
 * (alignment, line spacing, list style, wrapping, trimming) and a list of ranges. Paragraphs are
 * built from a T2Q.M2A source, from one string with a font and color, or from a template paragraph
 * whose settings are copied onto new runs. SplitLines walks the runs with SplitRuns, carrying a
 * run index and character offset from call to call, so each requested line length becomes a new
 * paragraph holding just those characters. Value equality compares the settings, the ranges and
 * the runs by position, and the write-only setters push font and color changes to every run.
 */
namespace TextLayout {
    using System;
    using System.Collections;
    using System.Collections.Generic;    
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.Runtime.CompilerServices;
    
    public class Paragraph : C99.H9E, N90.Q9t {
        
        /// <summary>
        /// Runs are kept in order, and their texts joined give Text. FirstRun, Text,
        /// TextWithoutBreak and ToString index into this list, so they throw when it is empty.
        /// </summary>
        public readonly System.Collections.Generic.List<G2L.B2j> Runs;
        
        /// <summary>
        /// In the source constructor each range is passed through avqw with the paragraph's start
        /// index. The other constructors leave this list empty.
        /// </summary>
        public readonly System.Collections.Generic.List<VNQ.sNA> Ranges;
        
        private readonly Quaratia.Platform.AxStringAlignment alignment;
        
        /// <summary>
        /// Stays 0 when the string constructor builds the paragraph, since that constructor sets
        /// neither this field nor listInfo.
        /// </summary>
        private readonly double lineSpacing;
        
        private readonly global::TextLists.TextListStyle listInfo;
        
        /// <summary>
        /// isEmpty, startIndex and length are written together, only through Initialize, once per
        /// constructor.
        /// </summary>
        private bool isEmpty;
        
        private int startIndex;
        
        private int length;
        
        /// <summary>
        /// Wrapping and trimming are set only by the template and string constructors. The source
        /// constructor leaves them at their enum defaults.
        /// </summary>
        private Quaratia.Platform.AxWordWrapping wrapping;
        
        private Quaratia.Platform.AxStringTrimming trimming;
        
        public System.Collections.Generic.IEnumerable<N90.Q9t> Inlines { 
            get {
                return Runs;
            }
        }
        
        public G2L.B2j FirstRun {
            get {
                return Runs[0];
            }
        }
        
        /// <summary>
        /// These explicit interface members hand back FirstRun and Runs, so they share Runs' order
        /// and its failure on an empty list.
        /// </summary>
        a9v.l92 C99.H9E.eCYb() {
            return this.FirstRun;
        }
        
        System.Collections.Generic.IEnumerable<a9v.l92> N90.Q9t.cCYH() {
            return Runs;
        }
        
        public Quaratia.Platform.AxStringAlignment HorizontalAlignment {
            get {
                return alignment;
            }
        }

        public double LineSpacing { 
            get {
                return lineSpacing;
            }
        }

        public global::TextLists.TextListStyle ListInfo { 
            get {
                return listInfo;
            }
        }
        
        public bool IsEmpty {
            get {
                return isEmpty;
            }
            private set {
                isEmpty = value;
            }
        }
        
        public int StartIndex {
            get {
                return startIndex;
            }
            private set {
                startIndex = value;
            }
        }
        
        public int Length {
            get {
                return length;
            }
            private set {
                length = value;
            }
        }
        
        public Quaratia.Platform.AxWordWrapping Wrapping {
            get {
                return wrapping;
            }
            private set {
                wrapping = value;
            }
        }
        
        public Quaratia.Platform.AxStringTrimming Trimming {
            get {
                return trimming;
            }
            private set {
                trimming = value;
            }
        }
        
        /// <summary>
        /// Each constructor calls this last, after Runs is filled, so the length it passes can be
        /// summed from the runs.
        /// </summary>
        private void Initialize(int start, int textLength, bool empty) {
            StartIndex = start;
            Length = textLength;
            IsEmpty = empty;
        }
        
        /// <summary>
        /// Copies alignment, spacing and list style from source, then wraps each inline of
        /// source.cCYH() in a new run, keeping their order.
        /// </summary>
        public Paragraph(T2Q.M2A source, int start) {
            Runs = new System.Collections.Generic.List<G2L.B2j>();
            Ranges = new System.Collections.Generic.List<VNQ.sNA>();
            alignment = source.HorizontalAlignment;
            lineSpacing = source.LineSpacing;
            listInfo = source.ListInfo;
            // The enumerator is disposed in finally, so it is released even if a run constructor
            // throws.
            System.Collections.Generic.IEnumerator<x2q.j27> inlines = source.cCYH().GetEnumerator();
            try {
                x2q.j27 inline;
                while (inlines.MoveNext()) {
                    inline = inlines.Current;
                    Runs.Add(new G2L.B2j(inline));
                }
            }
            finally {
                if (inlines != null) {
                    inlines.Dispose();
                }
            }
            // Replaces the empty list created above. Each range is mapped through avqw(start),
            // where start is the paragraph's offset within the larger text.
            Ranges = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(source.vvqO(), range => range.avqw(start)));
            // Length is the sum of the run lengths, so runs of 5 and 7 characters give 12.
            // Emptiness comes from the source, not from that sum.
            Initialize(start, System.Linq.Enumerable.Sum(Runs, run => run.Length), source.IsEmpty());
        }

        /// <summary>
        /// Builds a one-run paragraph from run with text. Length is fixed at 1 and the paragraph is
        /// marked non-empty whatever text holds. It starts at 0 and has no ranges.
        /// </summary>
        internal Paragraph(Paragraph template, G2L.B2j run, string text) {
            Runs = new System.Collections.Generic.List<G2L.B2j>();
            Ranges = new System.Collections.Generic.List<VNQ.sNA>();
            Wrapping = template.Wrapping;
            Trimming = template.Trimming;
            alignment = template.HorizontalAlignment;
            lineSpacing = template.LineSpacing;
            listInfo = template.ListInfo;
            Runs.Add(new G2L.B2j(run, text));
            Initialize(0, 1, false);
        }

        /// <summary>
        /// SplitLines uses this constructor. It takes the template's settings but not its ranges,
        /// starts at 0, and sets length to the summed run lengths; zero characters marks it empty.
        /// </summary>
        private Paragraph(Paragraph template, System.Collections.Generic.List<G2L.B2j> runs) {
            Runs = new System.Collections.Generic.List<G2L.B2j>();
            Ranges = new System.Collections.Generic.List<VNQ.sNA>();
            Wrapping = template.Wrapping;
            Trimming = template.Trimming;
            alignment = template.HorizontalAlignment;
            lineSpacing = template.LineSpacing;
            listInfo = template.ListInfo;
            Runs.AddRange(runs);
            int textLength = System.Linq.Enumerable.Sum(runs, run => run.Length);
            Initialize(0, textLength, textLength == 0);
        }

        /// <summary>
        /// Builds a single-run paragraph from text, font and color. It wraps and does not trim
        /// unless the caller says otherwise.
        /// </summary>
        internal Paragraph(string text, pxAF.gxAJ font, nxAg.NxAU color, Quaratia.Platform.AxStringAlignment horizontalAlignment, Quaratia.Platform.AxWordWrapping wordWrapping = Quaratia.Platform.AxWordWrapping.Wrap, Quaratia.Platform.AxStringTrimming stringTrimming = Quaratia.Platform.AxStringTrimming.None) {
            Runs = new System.Collections.Generic.List<G2L.B2j>();
            Ranges = new System.Collections.Generic.List<VNQ.sNA>();
            Wrapping = wordWrapping;
            Trimming = stringTrimming;
            alignment = horizontalAlignment;
            Runs.Add(new G2L.B2j(text, font, color));
            Initialize(0, text.Length, string.IsNullOrEmpty(text));
        }

        /// <summary>
        /// Collects the next count characters, starting at Runs[runIndex] and character offset, and
        /// advances both refs so the next call continues where this one stopped. A run that ends
        /// before count is used up is taken whole, or from offset on, and the walk moves to the
        /// next run; otherwise a slice of the current run ends the loop. Example: run lengths 5 and
        /// 7, count 8, starting at 0/0. Run 0 is added whole and count becomes 3; then characters 0
        /// to 2 of run 1 are added, leaving runIndex 1 and offset 3.
        /// </summary>
        public System.Collections.Generic.List<G2L.B2j> SplitRuns(int count, ref int runIndex, ref int offset) {
            System.Collections.Generic.List<G2L.B2j> result = new System.Collections.Generic.List<G2L.B2j>();
            while (count > 0) {
                G2L.B2j run = Runs[runIndex];
                int remaining = run.Length - offset;
                if (count > remaining) {
                    G2L.B2j part;
                    if (offset != 0) {
                        part = new G2L.B2j(run, run.Text.Substring(offset));
                    }
                    else {
                        // At offset 0 the existing run is added as it is, instead of a new one
                        // being built.
                        part = run;
                    }
                    result.Add(part);
                    offset = 0;
                    runIndex = (runIndex + 1);
                }
                else {
                    int take = count;
                    if (HorizontalAlignment == Quaratia.Platform.AxStringAlignment.Justify) {
                        take = take + 10;
                        if (offset + take > run.Length) {
                            take = count;
                        }
                    }
                    string text = run.Text.Substring(offset, take);
                    result.Add(new G2L.B2j(run, text));
                    offset = (offset + count);
                }
                // In the slice branch count is at most remaining, so this makes count zero or
                // negative and ends the loop. In the whole-run branch it subtracts what was just
                // taken.
                count = (count - remaining);
            }
            return result;
        }

        /// <summary>
        /// This is lazy: each line is built only when enumerated, and runIndex and offset persist
        /// across iterations, so lines come out in order. Line lengths that sum past Length push
        /// SplitRuns beyond the end of Runs, which throws.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Paragraph> SplitLines(System.Collections.Generic.IEnumerable<int> lineLengths) {
            int runIndex = 0;
            int offset = 0;
            foreach (int lineLength in lineLengths) {
                System.Collections.Generic.List<G2L.B2j> lineRuns = SplitRuns(lineLength, ref runIndex, ref offset);
                yield return new Paragraph(this, lineRuns);
            }
        }
        
        /// <summary>
        /// Sets Family on every run. There is no getter.
        /// </summary>
        internal string FontName {
            set {
                System.Collections.Generic.List<G2L.B2j>.Enumerator runs = Runs.GetEnumerator();
                try {
                    while (runs.MoveNext()) {
                        runs.Current.Family = value;
                    }
                }
                finally { runs.Dispose(); }
            }
        }
        
        /// <summary>
        /// Passes the new size to each run through jvOp.
        /// </summary>
        internal double FontSize {
            set {
                foreach (G2L.B2j run in Runs) {
                    run.jvOp(value);
                }
            }
        }
        
        internal int FontWeight {
            set {
                foreach (G2L.B2j run in Runs) {
                    run.Weight = value;
                }
            }
        }
        
        internal nxAg.NxAU Color {
            set {
                System.Collections.Generic.List<G2L.B2j>.Enumerator runs = Runs.GetEnumerator();
                try {
                    while (runs.MoveNext()) {
                        runs.Current.Color = value;
                    }
                }
                finally {
                    runs.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Starts from the first run's text and appends the rest in order.
        /// </summary>
        public string Text {
            get {
                return System.Linq.Enumerable.Aggregate(System.Linq.Enumerable.Skip(Runs, 1), Runs[0].Text, (total, run) => total + run.Text);
            }
        }
        
        /// <summary>
        /// Joins all the run texts but drops the final character of the last run. If the last run's
        /// text is empty, Substring throws.
        /// </summary>
        public string TextWithoutBreak {
            get {
                System.Text.StringBuilder builder = new System.Text.StringBuilder(100);
                for (int index = 0; index < Runs.Count - 1; index++) {
                    builder.Append(Runs[index].Text);
                }
                string last = Runs[Runs.Count - 1].Text;
                last = last.Substring(0, last.Length - 1);
                builder.Append(last);
                return builder.ToString();
            }
        }
        
        /// <summary>
        /// TextWithoutBreak, by the name build C's callers use (build A's twin is v1DQ.T1D8).
        /// </summary>
        public string NvOo() {
            return TextWithoutBreak;
        }

        /// <summary>
        /// These static helpers take object: null equals only null, and otherwise the virtual
        /// Equals of a decides. So a Paragraph a compares unequal to any b that is not a Paragraph.
        /// </summary>
        public static bool op_Equality(object a, object b) {
            if (a == null) {
                return b == null;
            }
            return a.Equals(b);
        }
        
        public static bool op_Inequality(object a, object b) {
            return !op_Equality(a, b);
        }

        /// <summary>
        /// Uses the non-render comparison. An argument that is not a Paragraph becomes null and
        /// yields false.
        /// </summary>
        public override bool Equals(object a) {
            return this.Equals((a as Paragraph), false);
        }

        /// <summary>
        /// Checks the settings first, then the ranges through Wgh.zgc.lTqC, then the run count.
        /// Last, each run is tested with jvOn against the run at the same index in other, with
        /// forRender passed through. StartIndex, Length and IsEmpty are not compared.
        /// </summary>
        public bool Equals(Paragraph other, bool forRender) {
            if (other == null) {
                return false;
            }
            if (Wrapping != other.Wrapping) {
                return false;
            }
            if (Trimming != other.Trimming) {
                return false;
            }
            if (HorizontalAlignment != other.HorizontalAlignment) {
                return false;
            }
            if (LineSpacing != other.LineSpacing) {
                return false;
            }
            if (!(ListInfo == other.ListInfo)) {
                return false;
            }
            if (!Wgh.zgc.lTqC<VNQ.sNA>(Ranges, other.Ranges)) {
                return false;
            }
            if (Runs.Count != other.Runs.Count) {
                return false;
            }
            return Wgh.zgc.All<G2L.B2j>(Runs, (run, index) => run.jvOn(other.Runs[index], forRender));
        }
        
        /// <summary>
        /// Mixes LineSpacing, ListInfo and each run's hash in run order, multiplying by 397 and
        /// XOR-ing. It reads only values that Equals also compares.
        /// </summary>
        public override int GetHashCode() {
            int hash = LineSpacing.GetHashCode();
            hash = ((hash * 397) ^ ListInfo.GetHashCode());
            foreach (G2L.B2j run in Runs) {
                hash = ((hash * 397) ^ run.GetHashCode());
            }
            return hash;
        }
        
        /// <summary>
        /// Gives one line for the paragraph, then one line per run with the run's text form and its
        /// Family. The separator strings come from wxDc.FxDB.bJku.
        /// </summary>
        public string ToDebugString() {
            string result = this.ToString() + wxDc.FxDB.bJku(2700);
            foreach (G2L.B2j run in Runs) {
                result = result + run?.ToString() + wxDc.FxDB.bJku(367384) + run.Family + wxDc.FxDB.bJku(2700);
            }
            return result;
        }
        
        /// <summary>
        /// Returns a prefix string from wxDc.FxDB.bJku followed by the full Text, so it fails the
        /// same way Text does when there are no runs.
        /// </summary>
        public override string ToString() {
            return wxDc.FxDB.bJku(367392) + Text;
        }
    }
}
