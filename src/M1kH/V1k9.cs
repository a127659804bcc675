using System.Collections.Generic;
namespace M1kH
{
    public class V1k9:D1aR.D1aC,e1af.C1aQ,p1a0.e1ae
    {
        Quaratia.Platform.AxStringAlignment horizontalAlignment;
        double lineSpacing;
        DAAo.LAAh listInfo;
        
        public V1k9(IEnumerable<J1aX.q1aW> inlines, global::Contracts.ITypefaceSource properties = null) : base(inlines, properties)
        {}
        
        /// <summary>
        /// No property set is passed to the base, so this constructor relies only on its explicit
        /// arguments.
        /// </summary>
        public V1k9(IEnumerable<J1aX.q1aW> inlines, Quaratia.Platform.AxStringAlignment alignment, double spacing = 0, DAAo.LAAh list = default) : base(inlines, null)
        {
            HorizontalAlignment = alignment;
            LineSpacing = spacing;
            ListInfo = list;
        }
        
        public override V1k9 Paragraph
        {
            get { return this; }
        }
        
        /// <summary>Horizontal alignment of the paragraph.</summary>
        public Quaratia.Platform.AxStringAlignment HorizontalAlignment
        {
            get { return horizontalAlignment; }
            set { horizontalAlignment = value; }
        }
        
        /// <summary>An extra line spacing option.</summary>
        public double LineSpacing
        {
            get { return lineSpacing; }
            set { lineSpacing = value; }
        }
        
        /// <summary>The bulleted list indicator.</summary>
        public DAAo.LAAh ListInfo
        {
            get { return listInfo; }
            set { listInfo = value; }
        }
        
        
        /// <summary>
        /// Each setting is changed only when its property is present, and keeps its current value
        /// otherwise. The casts assume stored values of exactly these types, and a mismatch throws.
        /// </summary>
        public override void mLea(global::Contracts.ITypefaceSource properties)
        {
            {
                object alignment, spacing, list;
                if (null != (alignment = properties.ValueAsObject(Quaratia.Constants.PName.HORIZONTAL_ALIGNMENT)))
                {
                    HorizontalAlignment = (Quaratia.Platform.AxStringAlignment)alignment;
                }
                if (null != (spacing = properties.ValueAsObject(Quaratia.Constants.PName.LINE_SPACING)))
                {
                    LineSpacing = (double)spacing;
                }
                if (null != (list = properties.ValueAsObject(Quaratia.Constants.PName.BULLETED_LIST)))
                {
                    ListInfo = (DAAo.LAAh)list;
                }
                // The base type applies its own properties after the paragraph-level settings are
                // read.
                base.mLea(properties);
            }
        }
        
        /// <summary>Gets the enumeration of all Texts in this paragraph. This ignores any non-text Inlines.</summary>
        public IEnumerable<g1kx.e1az> TextInlines { get { return eVaz.mVap.qVk1<g1kx.e1az>(Inlines); } }
        
        /// <summary>Gets the enumeration of text runs in this paragraph with their positions. This ignores any non-text Inlines.</summary>
        public IEnumerable<M1k1.A1ky> CharacterRuns { get {
                // Position counts every inline's Length, non-text ones too, so a run's start is
                // its offset in the whole paragraph. For example, text of length 3, then a
                // non-text inline of length 1, then text of length 2 gives runs at 0 and 4.
                int position = 0;foreach (var inline in Inlines)
                {if (inline is g1kx.e1az)
                    {yield return new M1k1.A1ky((g1kx.e1az)inline, position, inline.Length);}position = position + inline.Length;}}}
        
        /// <summary>To support RTFNET Paragraph extension.</summary>
        IEnumerable<p1a0.e1ae> p1a0.e1ae.Inlines
        {
            get { return Inlines; }
        }
        
        
        /// <summary>To support RTFNET Paragraph extension.</summary>
        U1an.D1av e1af.C1aQ.oL56()
        {
            return oL56();
        }
        
        
        public bool a1kT(object target)
        {
            {
                // The loop returns right after changing Inlines, so the list is never changed
                // again while this enumeration is still running.
                foreach (var inline in Inlines)
                {
                    g1kx.e1az text = inline as g1kx.e1az;
                    // Only the first text run whose U1kN value equals the target is unwrapped.
                    // Later matches stay wrapped, and the result is false when none match.
                    if (text != null && text.U1kN().Equals(target))
                    {
                        // The index is looked up again here because the foreach keeps no position
                        // of its own.
                        int index = eVaz.mVap.UVR3(Inlines, inline);
                        // The wrapper is removed first and its children go in at the same index,
                        // so they take its place in order.
                        Inlines.RemoveAt(index);
                        Inlines.InsertRange(index, text.Inlines);
                        return true;
                    }
                }
                return false;
            }
        }
        
        
        /// <summary>Compare this paragraphg with another paragraph</summary>
        /// <param name="a">this paragraph</param>
        /// <param name="b">the other paragraph</param>
        /// <returns>true if equal</returns>
        public static bool operator == (V1k9 a, V1k9 b)
        {
            // The casts to object keep this null check from calling the overloaded operator again
            // and recursing. Two nulls are equal, and a null on only one side is unequal.
            return (object)a == null ? (object)b == null : a.f1kj(b);
        }
        
        /// <summary>Compare this paragraphg with another paragraph</summary>
        /// <param name="a">this paragraph</param>
        /// <param name="b">the other paragraph</param>
        /// <returns>true if unequal</returns>
        public static bool operator != (V1k9 a, V1k9 b)
        {
            return ! (a == b);
        }
        
        /// <summary>Compare this paragraphg with another paragraph</summary>
        /// <param name="obj">the other paragraph</param>
        /// <returns>true if equal</returns>
        public override bool Equals(object obj)
        {
            // A non-paragraph object arrives at f1kj as null.
            return this.f1kj(obj as V1k9);
        }
        
        /// <summary>Compare this paragraphg with another paragraph</summary>
        /// <param name="other">the other paragraph</param>
        /// <param name="ignoreFormats">true to ignore some formats during comparison</param>
        /// <returns>true if equal</returns>
        public override bool Equals(J1aX.q1aW other, bool ignoreFormats = false)
        {
            return this.f1kj(other as V1k9, ignoreFormats);
        }
        
        /// <summary>Compare this paragraphg with another paragraph</summary>
        /// <param name="other">the other paragraph</param>
        /// <param name="ignoreFormats">true to ignore some formats during comparison</param>
        /// <returns>true if equal</returns>
        public bool f1kj(V1k9 other, bool ignoreFormats = false)
        {
            // The base inline comparison runs first, then alignment, spacing and list info.
            // ignoreFormats is passed only to the base comparison, so these three paragraph
            // settings are always compared.
            return ! n1aP(other, ignoreFormats) ? false : HorizontalAlignment != other.HorizontalAlignment ? false : LineSpacing != other.LineSpacing ? false : ListInfo == other.ListInfo;
        }
        
        /// <summary>Clone the paragraph.</summary>
        /// <returns>the clone</returns>
        public override object Clone()
        {
            // The paragraph settings are copied by assignment, because the constructor used here
            // does not take them.
            return new V1k9(i1a5()) { HorizontalAlignment = HorizontalAlignment, LineSpacing = LineSpacing, ListInfo = ListInfo };
        }
        
        internal override J1aX.q1aW mL4q(bool flag)
        {
            return new V1k9(K1a4(flag)) { HorizontalAlignment = HorizontalAlignment, LineSpacing = LineSpacing, ListInfo = ListInfo };
        }
        
        /// <summary>Add a new text run to the end of this paragraph using this paragraph's style</summary>
        public void i1kb()
        {
            J1aX.q1aW last = eVaz.mVap.Last(Inlines);
            // When the last inline is text, a new run is appended after it, created from QL4O()
            // and taking its R1aS value from that inline's C1aZ(). Otherwise the text is added to
            // the QL4O() run and nothing is appended to Inlines. If Inlines is empty, the Last
            // call on it decides what happens.
            if (last is g1kx.e1az) { Y1ko.g1kh run = new Y1ko.g1kh(lLQ0.ELQe.ULf1(2700), QL4O()); run.R1aS(last.C1aZ()); Inlines.Add(run); } else{ Y1ko.g1kh run = QL4O(); run.Text = run.Text + lLQ0.ELQe.ULf1(2700); }
        }
        
        public override void tL4s()
        {
            base.tL4s();
            // When the owv check on Inlines passes, one run is added with this paragraph passed to
            // R1aS.
            if (eVaz.mVap.owv(Inlines)) { Y1ko.g1kh run = new Y1ko.g1kh(lLQ0.ELQe.ULf1(777358), null); run.R1aS(this); Inlines.Add(run); }
        }
        
        /// <summary>Get the stringified version of this paragraph</summary>
        /// <returns>the stringified version</returns>
        public override string ToString()
        {
            return base.ToString() + lLQ0.ELQe.ULf1(374622) + Text + lLQ0.ELQe.ULf1(374634) + HorizontalAlignment + lLQ0.ELQe.ULf1(162) + LineSpacing;
        }
    }
}
