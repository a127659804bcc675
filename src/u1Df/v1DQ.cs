/*
 * Holds a paragraph of styled text runs together with its layout settings (alignment, line
 * spacing, list info, wrapping, trimming) and the character range it covers, and cuts it into
 * per-line paragraphs. Instances are built from a V1k9 paragraph or from a single string, or
 * derived from another instance, in which case the settings are copied and new runs supplied. i1De
 * drives J1Dn with a run index and an offset inside that run, passed by ref, so each line
 * continues exactly where the previous one stopped. Equality compares settings, range lists and
 * runs pairwise, and the bulk setters push font and color changes onto every run.
 */
namespace u1Df
{
    using Quaratia.Platform;
    using DAAo;
    using e1af;
    using eVaz;
    using jO6I;
    using KABK;
    using lLQ0;
    using LVaf;
    using M1k1;
    using M1kH;
    using nIFf;
    using p1a0;
    using FontServices;
    using QVaW;
    using S1C1;
    using System.Collections.Generic;
    using System.Text;
    using U1an;
    using Y1ko;

    public class v1DQ : C1aQ, e1ae
    {
        /// <summary>
        /// Runs in display order; v1DX, Text and T1D8 index into this list and throw if it is
        /// empty.
        /// </summary>
        public readonly List<u1Cy> j1D2 = new List<u1Cy>();
        /// <summary>
        /// Only the V1k9 constructor fills this list, so every other instance holds an empty one,
        /// which w1D0 still compares.
        /// </summary>
        public readonly List<KIFQ> N1Dp = new List<KIFQ>();
        private readonly AxStringAlignment horizontalAlignment;
        private readonly double lineSpacing;
        private readonly LAAh listInfo;
        private bool isEmpty;
        private int startIndex;
        private int length;
        private AxWordWrapping wrapping;
        private AxStringTrimming trimming;

        public IEnumerable<e1ae> Inlines
        {
            get
            {
                return j1D2;
            }
        }

        public u1Cy v1DX()
        {
            return j1D2[0];
        }

        D1av C1aQ.oL56()
        {
            return v1DX();
        }

        IEnumerable<D1av> e1ae.YL5R()
        {
            return j1D2;
        }

        public AxStringAlignment HorizontalAlignment
        {
            get
            {
                return horizontalAlignment;
            }
        }

        public double LineSpacing
        {
            get
            {
                return lineSpacing;
            }
        }

        public LAAh ListInfo
        {
            get
            {
                return listInfo;
            }
        }

        public bool IsEmpty
        {
            get
            {
                return isEmpty;
            }
            private set
            {
                isEmpty = value;
            }
        }

        public int C1DK()
        {
            return startIndex;
        }

        private void SetStartIndex(int value)
        {
            startIndex = value;
        }

        public int Length
        {
            get
            {
                return length;
            }
            private set
            {
                length = value;
            }
        }

        public AxWordWrapping Wrapping
        {
            get
            {
                return wrapping;
            }
            private set
            {
                wrapping = value;
            }
        }

        public AxStringTrimming Trimming
        {
            get
            {
                return trimming;
            }
            private set
            {
                trimming = value;
            }
        }

        private void SetRange(int startIndex, int length, bool isEmpty)
        {
            SetStartIndex(startIndex);
            Length = length;
            IsEmpty = isEmpty;
        }

        public v1DQ(V1k9 paragraph, int startIndex)
        {
            horizontalAlignment = paragraph.HorizontalAlignment;
            lineSpacing = paragraph.LineSpacing;
            listInfo = paragraph.ListInfo;
            foreach (g1kh run in paragraph.YL5R())
                j1D2.Add(new u1Cy(run));
            // Each source range is passed through K1kU with this paragraph's start index, and the
            // total length is then derived from the copied runs' lengths.
            N1Dp = mVap.lVD1<KIFQ>(mVap.Select<A1ky, KIFQ>(paragraph.n1kE(), (range) =>
            {
                return range.K1kU(startIndex);
            }));
            int length = mVap.jVC0<u1Cy>(j1D2, (run) =>
            {
                return run.Length;
            });
            SetRange(startIndex, length, paragraph.IsEmpty());
        }

        /// <summary>
        /// Copies the settings of paragraph and holds a single run made from run with text; the
        /// range is fixed at start 0 and length 1, not empty, whatever the length of text.
        /// </summary>
        internal v1DQ(v1DQ paragraph, u1Cy run, string text)
        {
            Wrapping = paragraph.Wrapping;
            Trimming = paragraph.Trimming;
            horizontalAlignment = paragraph.HorizontalAlignment;
            lineSpacing = paragraph.LineSpacing;
            listInfo = paragraph.ListInfo;
            j1D2.Add(new u1Cy(run, text));
            SetRange(0, 1, false);
        }

        /// <summary>
        /// Builds one line from the runs J1Dn returns: settings are copied, the start index is 0,
        /// and a line whose runs total 0 characters is flagged empty.
        /// </summary>
        private v1DQ(v1DQ other, List<u1Cy> listExtraRuns)
        {
            Wrapping = other.Wrapping;
            Trimming = other.Trimming;
            horizontalAlignment = other.HorizontalAlignment;
            lineSpacing = other.LineSpacing;
            listInfo = other.ListInfo;
            j1D2.AddRange(listExtraRuns);
            int length = mVap.jVC0<u1Cy>(listExtraRuns, (run) =>
            {
                return run.Length;
            });
            SetRange(0, length, length == 0);
        }

        /// <summary>
        /// Line spacing and list info are not assigned here, so they keep their defaults of 0 and
        /// null.
        /// </summary>
        internal v1DQ(string s, FontSpec sTextStyle, fABu color, AxStringAlignment horiAlignment, AxWordWrapping wrapping = AxWordWrapping.Wrap, AxStringTrimming trimming = AxStringTrimming.None)
        {
            Wrapping = wrapping;
            Trimming = trimming;
            horizontalAlignment = horiAlignment;
            j1D2.Add(new u1Cy(s, sTextStyle, color));
            SetRange(0, s.Length, mVap.IsEmpty(s));
        }

        /// <summary>
        /// Takes length characters starting at run startIndex, offset usedLength, and advances both
        /// cursors for the next call. Runs that are used up are added whole, or as their tail if
        /// partly used before; the last run is sliced. Example: runs of length 4 and 6, cursors 0
        /// and 0, length 7: run 0 is added whole (startIndex 1, length 3), then run 1 gives a
        /// 3-character slice and usedLength becomes 3. Requesting more than remains makes
        /// j1D2[startIndex] run past the list.
        /// </summary>
        public List<u1Cy> J1Dn(int length, ref int startIndex, ref int usedLength)
        {
            List<u1Cy> result = new List<u1Cy>();
            while (length > 0)
            {
                u1Cy run = j1D2[startIndex];
                int remainingLength = run.Length - usedLength;
                if (length > remainingLength)
                {
                    u1Cy newRun = usedLength != 0 ? new u1Cy(run, run.Text.Substring(usedLength)) : run;
                    result.Add(newRun);
                    usedLength = 0;
                    startIndex++;
                }
                else
                {
                    int actualLength = length;
                    // For justified text the slice takes up to ten extra characters when the run
                    // has them, yet usedLength below still advances by length only.
                    if (HorizontalAlignment == AxStringAlignment.Justify)
                    {
                        actualLength += 10;
                        if (usedLength + actualLength > run.Length)
                            actualLength = length;
                    }
                    string text = run.Text.Substring(usedLength, actualLength);
                    result.Add(new u1Cy(run, text));
                    usedLength += length;
                }
                // In the slicing branch length was at most remainingLength, so this makes it zero
                // or negative and ends the loop; in the first branch it leaves the count still
                // wanted.
                length -= remainingLength;
            }
            return result;
        }

        /// <summary>
        /// Lazy: lines are produced only as the result is enumerated, and the cursors are local, so
        /// each enumeration starts again at the first run. The line lengths should not add up to
        /// more than the paragraph's characters.
        /// </summary>
        public IEnumerable<v1DQ> i1De(IEnumerable<int> lineLengths)
        {
            var startIndex = 0;
            var usedLength = 0;
            foreach (var length in lineLengths)
            {
                var runs = J1Dn(length, ref startIndex, ref usedLength);
                yield return new v1DQ(this, runs);
            }
        }

        internal string FontName
        {
            set
            {
                foreach (var run in j1D2)
                    run.Family = value;
            }
        }

        internal void I1D6(double value)
        {
            foreach (var run in j1D2)
                run.f1Cs(value);
        }

        internal int FontWeight
        {
            set
            {
                foreach (var run in j1D2)
                    run.Weight = value;
            }
        }

        internal fABu Color
        {
            set
            {
                foreach (var run in j1D2)
                    run.Color = value;
            }
        }

        public string Text
        {
            get
            {
                // Folds the runs after the first onto the first run's text by concatenation; an
                // empty run list throws at j1D2[0].
                return mVap.NVCd<u1Cy, string>(mVap.qVCM<u1Cy>(j1D2, 1), j1D2[0].Text, (total, par) =>
                {
                    return total + par.Text;
                });
            }
        }

        /// <summary>
        /// Concatenates all run texts but drops the last character of the final run, e.g. runs "ab"
        /// and "cd" give "abc".
        /// </summary>
        public string T1D8()
        {
            string lastText;
            int i = 0;
            StringBuilder result = new StringBuilder(100);
            while (true)
            {
                if (i >= j1D2.Count - 1)
                {
                    lastText = j1D2[j1D2.Count - 1].Text;
                    break;
                }
                result.Append(j1D2[i].Text);
                ++i;
            }
            // Throws if the final run's text is empty, since the length passed would be -1.
            lastText = lastText.Substring(0, lastText.Length - 1);
            result.Append(lastText);
            return result.ToString();
        }

        /// <summary>
        /// Null-aware equality through Equals: two nulls are equal, a null and a non-null are not.
        /// </summary>
        public static bool op_Equality(object left, object right)
        {
            if (left != null)
                return left.Equals(right);
            return right == null;
        }

        public static bool op_Inequality(object left, object right)
        {
            return !op_Equality(left, right);
        }

        public override bool Equals(object obj)
        {
            // Anything that is not a v1DQ becomes null here, so the comparison returns false.
            return w1D0(obj as v1DQ, false);
        }

        /// <summary>
        /// forRender is passed to each run's C1CA; start index, length and the empty flag are not
        /// compared.
        /// </summary>
        public bool w1D0(v1DQ other, bool forRender)
        {
            if (other == null || Wrapping != other.Wrapping || Trimming != other.Trimming)
                return false;
            if (HorizontalAlignment != other.HorizontalAlignment || LineSpacing != other.LineSpacing || ListInfo != other.ListInfo)
                return false;
            if (!mVap.tVDc<KIFQ>(N1Dp, other.N1Dp))
                return false;
            if (j1D2.Count != other.j1D2.Count)
                return false;
            return mVap.All<u1Cy>(j1D2, (t, index) =>
            {
                return t.C1CA(other.j1D2[index], forRender);
            });
        }

        public override int GetHashCode()
        {
            int result = LineSpacing.GetHashCode();
            // Multiplication binds tighter than ^, so each step is (result * 397) ^ hash, which
            // wraps silently in the default unchecked context.
            result = result * 397 ^ ListInfo.GetHashCode();
            foreach (u1Cy run in j1D2)
                result = result * 397 ^ run.GetHashCode();
            return result;
        }

        public string E1DW()
        {
            // Debug dump: the ToString form on the first line, then one line per run giving the
            // run and its font family, separated by ';'.
            string txt = this.ToString() + '\n';
            foreach (u1Cy run in j1D2)
                txt = txt + run + ';' + run.Family + '\n';
            return txt;
        }

        public override string ToString()
        {
            // Adding a char to a string concatenates, giving "{" followed by the paragraph text.
            return '{' + Text;
        }
    }
}
