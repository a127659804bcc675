/*
 * Models a paragraph as a list of inline elements plus a horizontal alignment, a line spacing and
 * a list style. Those three values are set through the constructor or read from a property set by
 * uCQU. C2s inlines can be listed, mapped to character offsets, or replaced in place by their own
 * inlines through Vvqs. Equality, Clone and GCiw all compare or copy the three paragraph values
 * along with the base content.
 */
using System;
using System.Collections.Generic;

namespace T2Q
{
    using D2x;
    using C9f;
    using C99;
    using wxDc;
    using x2q;

    public class M2A
    : n9w.N9n
    , C99.H9E, N90.Q9t
    {
        private Quaratia.Platform.AxStringAlignment horizontalAlignment;
        private double lineSpacing;
        private global::TextLists.TextListStyle listInfo;

        public M2A(IEnumerable<z9O> inlines, txxe.IMaster properties = null) : base(inlines, properties)
        {
        }

        /// <summary>A paragraph of one run holding the text, formatted from properties when given.</summary>
        public M2A(string text, txxe.IMaster properties = null) : base(new z9O[] { new j27(text, properties) })
        {
        }

        /// <summary>
        /// Null goes to the base as properties, so the three paragraph values come only from these
        /// arguments.
        /// </summary>
        public M2A(IEnumerable<z9O> inlines, Quaratia.Platform.AxStringAlignment alignment, double spacing = 0, global::TextLists.TextListStyle list = default) : base(inlines, null)
        {
            HorizontalAlignment = alignment;
            LineSpacing = spacing;
            ListInfo = list;
        }

        public override M2A Paragraph => this;

        public Quaratia.Platform.AxStringAlignment HorizontalAlignment
        {
            get => horizontalAlignment;
            set
            {
                horizontalAlignment = value;
            }
        }
        public double LineSpacing
        {
            get => lineSpacing;
            set
            {
                lineSpacing = value;
            }
        }
        public global::TextLists.TextListStyle ListInfo
        {
            get => listInfo;
            set
            {
                listInfo = value;
            }
        }

        /// <summary>
        /// Each value is taken only when ValueAsObject returns non-null, so absent keys keep their
        /// current value. A stored value of another type makes the unboxing cast throw
        /// InvalidCastException. The base call runs after the paragraph values are set.
        /// </summary>
        public override void uCQU(txxe.IMaster properties)
        {
            if (properties.ValueAsObject(Quaratia.Constants.PName.HORIZONTAL_ALIGNMENT) is object alignment)
            {
                HorizontalAlignment = (Quaratia.Platform.AxStringAlignment)alignment;
            }
            if (properties.ValueAsObject(Quaratia.Constants.PName.LINE_SPACING) is object spacing)
            {
                LineSpacing = (double)spacing;
            }
            if (properties.ValueAsObject(Quaratia.Constants.PName.BULLETED_LIST) is object list)
            {
                ListInfo = (global::TextLists.TextListStyle)list;
            }
            base.uCQU(properties);
        }
        public IEnumerable<C2s> Wvqq()
        {
            return Wgh.zgc.ATu5<C2s>(Inlines);
        }
        /// <summary>
        /// Each C2s is paired with the offset where it starts, and that offset counts the lengths
        /// of every earlier inline, not only C2s ones. For example, inlines of lengths 3, 5 and 2,
        /// where the last two are C2s, give offsets 3 and 8.
        /// </summary>
        public IEnumerable<m2H.q2d> vvqO()
        {
            int startIndex = 0;
            foreach (var i in Inlines)
            {
                if (i is C2s n)
                    yield return new m2H.q2d(n, startIndex, i.Length);
                startIndex += i.Length;
            }
        }

        IEnumerable<N90.Q9t> N90.Q9t.Inlines
        {
            get => Inlines;
        }

        a9v.l92 H9E.eCYb() => eCYb();

        /// <summary>A paragraph of attributed text always wraps at words.</summary>
        public Quaratia.Platform.AxWordWrapping Wrapping => Quaratia.Platform.AxWordWrapping.Wrap;

        /// <summary>A paragraph of attributed text is never trimmed.</summary>
        public Quaratia.Platform.AxStringTrimming Trimming => Quaratia.Platform.AxStringTrimming.None;

        /// <summary>
        /// Only the first C2s whose NvuA() equals key is expanded: it is removed at its index and
        /// its own inlines are inserted there, in order. The method then returns true. If no C2s
        /// matches, nothing changes and the result is false.
        /// </summary>
        public bool Vvqs(object key)
        {
            foreach (var tn in Inlines)
            {
                if (tn is C2s n)
                {
                    if (n.NvuA().Equals(key))
                    {
                        var i = Wgh.zgc.RT4C<z9O>(Inlines, tn);
                        Inlines.RemoveAt(i);
                        Inlines.InsertRange(i, n.Inlines);
                        // Returning right after the list changes keeps the foreach from resuming
                        // over a modified Inlines.
                        return true;
                    }
                }
            }
            return false;
        }

        #region Object
        // BLOCK - Object
        public static Boolean operator ==(M2A left, M2A right)
        {
            // With a null left side, the result is true only when right is also null; otherwise
            // mvqm decides.
            if (!(left is null))
            {
                return left.mvqm(right);
            }
            return right is null;
        }

        public static Boolean operator !=(M2A left, M2A right) => !(left == right);

        public override Boolean Equals(Object other) => mvqm(other as M2A);

        public override Boolean Equals(z9O other, Boolean flag = false) => mvqm(other as M2A, flag);

        public Boolean mvqm(M2A other, Boolean flag = false)
        {
            // The base content must match through Evun before any paragraph value is compared.
            if (!Evun(other, flag) || HorizontalAlignment != other.HorizontalAlignment)
            {
                return false;
            }
            // Line spacing is compared with exact double equality, so values differing only by
            // rounding count as unequal.
            if (LineSpacing != other.LineSpacing)
            {
                return false;
            }
            return ListInfo == other.ListInfo;
        }
        // CLOSE - Object
        #endregion

        #region ICloneable
        // BLOCK - ICloneable
        public override Object Clone() => new M2A(mvuU(), null)
        {
            HorizontalAlignment = HorizontalAlignment,
            LineSpacing = LineSpacing,
            ListInfo = ListInfo,
        };
        // CLOSE - ICloneable
        #endregion

        #region Inline
        // BLOCK - Inline
        internal override z9O GCiw(Boolean flag) => new M2A(OvuY(flag), null)
        {
            HorizontalAlignment = HorizontalAlignment,
            LineSpacing = LineSpacing,
            ListInfo = ListInfo,
        };
        // CLOSE - Inline
        #endregion

        #region Paragraph
        // BLOCK - Paragraph
        public void lvqW()
        {
            // When the last inline is a C2s, the text goes into a new run that takes its
            // formatting from jCiC() and the value of FvuH() from that last inline. Otherwise the
            // text is appended to the run returned by jCiC().
            z9O last = Wgh.zgc.Last<z9O>(Inlines);

            if (last is C2s)
            {
                j27 run = new j27(FxDB.bJku(2700), jCiC());
                run.NvuF(last.FvuH());
                Inlines.Add(run);

                return;
            }
            j27 lastRun = jCiC();
            lastRun.Text += FxDB.bJku(2700);
        }
        
        public override void KCiT()
        {
            base.KCiT();
            // An empty run is appended only when Wgh.zgc.prs returns true for Inlines.
            if (!Wgh.zgc.prs((Object)Inlines))
            {
                return;
            }
            Inlines.Add(new j27("", null));
        }

        /// <summary>
        /// The list style is not part of this text, so two paragraphs that differ only in ListInfo
        /// print the same.
        /// </summary>
        public override String ToString() => 
            $"{ base.ToString()}{FxDB.bJku(366500)}{Text}{FxDB.bJku(366512)}{HorizontalAlignment}{FxDB.bJku(162)}{LineSpacing}";
        // CLOSE - Paragraph
        #endregion
    }
}
