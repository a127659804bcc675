/*
 * A paragraph-style inline container that adds horizontal alignment, line spacing and a list
 * indent to the base class's inline list. These three values come from the constructors or from
 * OFYx, which reads them from a property bag before handing the bag to the base. eqEC and nqED
 * walk Inlines looking for WFl elements, either reporting their offsets or unwrapping one in
 * place. Equality, Clone and UFkY all carry the three values along with the inline content.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Platform;
using fraD;

namespace H5N
{
    public class B5e : wFW.UF2, YFc.ITextBlock, yF7.kF5
    {
        public B5e(System.Collections.Generic.IEnumerable<zFC.InlineElement> a, qrr0.BrrQ b = null)
          : base(a, b)
        {
        }

        /// <summary>
        /// No property bag reaches the base here, so the values below come only from these
        /// arguments; line spacing defaults to 0.0.
        /// </summary>
        public B5e(
          System.Collections.Generic.IEnumerable<zFC.InlineElement> a,
          AxStringAlignment b,
          double c = 0.0,
          zalrevo.TextIndent d = default(zalrevo.TextIndent))
          : base(a, (qrr0.BrrQ) null)
        {
            this.HorizontalAlignment = b;
            this.LineSpacing = c;
            this.ListInfo = d;
        }

        public override B5e Paragraph => this;

        public AxStringAlignment HorizontalAlignment { get; set; }
        
        public double LineSpacing { get; set; }

        public zalrevo.TextIndent ListInfo { get; set; }

        /// <summary>
        /// Paragraphs always wrap and never trim; net48 has no default interface members, so
        /// these sit here rather than on ITextBlock.
        /// </summary>
        public AxWordWrapping Wrapping => AxWordWrapping.Wrap;

        public AxStringTrimming Trimming => AxStringTrimming.None;

        /// <summary>
        /// A value is overwritten only when the bag holds a non-null entry for it, so missing keys
        /// keep the current setting; the unboxing casts throw if an entry holds another type.
        /// </summary>
        public override void OFYx(qrr0.BrrQ a)
        {
            object nvalue1 = a.ValueAsObject(PName.HORIZONTAL_ALIGNMENT);
            if (nvalue1 != null)
                this.HorizontalAlignment = (AxStringAlignment) nvalue1;
            object nvalue2 = a.ValueAsObject(PName.LINE_SPACING);
            if (nvalue2 != null)
                this.LineSpacing = (double) nvalue2;
            object svalue = a.ValueAsObject(PName.BULLETED_LIST);
            if (svalue != null)
                this.ListInfo = (zalrevo.TextIndent) svalue;
            base.OFYx(a);
        }

        System.Collections.Generic.IEnumerable<yF7.kF5> yF7.kF5.Inlines => this.Inlines;

        QFF.yF1 YFc.ITextBlock.SFk9() => this.SFk9();

        public System.Collections.Generic.IEnumerable<QFz.WFl> CqEN() => FHt.jHD.S2Eh<QFz.WFl>(this.Inlines);

        public System.Collections.Generic.IEnumerable<s5r.y5y> eqEC()
        {
            // num is a running offset in paragraph coordinates, and every inline's Length is added
            // to it. For example, a plain run of length 3 followed by a WFl of length 5 yields
            // y5y(wfl, 3, 5).
            int num = 0;
            foreach (var inline in this.Inlines)
            {
                if (inline is QFz.WFl wfl)
                    yield return new s5r.y5y(wfl, num, inline.Length);
                num += inline.Length;
            }
        }

        /// <summary>
        /// Only the first WFl whose WqEo() equals a is replaced by its own child inlines at the
        /// same index. Returning at once keeps the loop from continuing over the list it has just
        /// changed.
        /// </summary>
        public bool nqED(object a)
        {
            foreach (zFC.InlineElement inline1 in this.Inlines)
            {
                if (inline1 is QFz.WFl inline2)
                {
                    if (inline2.WqEo().Equals(a))
                    {
                        int index = FHt.jHD.K21J<zFC.InlineElement>(this.Inlines, inline1);
                        this.Inlines.RemoveAt(index);
                        this.Inlines.InsertRange(index, (System.Collections.Generic.IEnumerable<zFC.InlineElement>) inline2.Inlines);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Two nulls are equal, and a null on the left with a non-null right gives false; otherwise
        /// SqEp decides, and it returns false for a null argument.
        /// </summary>
        public static bool operator ==(B5e a, B5e b)
        {
            if (a is null)
                return b is null;

            return a.SqEp(b);
        }

        public static bool operator !=(B5e a, B5e b) => !(a == b);

        /// <summary>
        /// Any object that is not a B5e becomes null under the as cast and so compares unequal.
        /// </summary>
        public override bool Equals(object a) => this.SqEp(a as B5e);

        public override bool Equals(zFC.InlineElement a, bool b = false) => this.SqEp(a as B5e, b);

        public bool SqEp(B5e a, bool b = false)
        {
            if (a is null)
                return false;
            // The flag b is passed on to aqEx, which compares the inline content; the remaining
            // checks compare the three paragraph values.
            if (this.HorizontalAlignment != a.HorizontalAlignment || !this.aqEx(a, b) || this.LineSpacing != a.LineSpacing)
                return false;
            return this.ListInfo == a.ListInfo;
        }

        public override object Clone()
        {
            // The copy starts with no property bag, so the three paragraph values are copied
            // explicitly after construction.
            return new B5e(this.WqE9(), (qrr0.BrrQ) null)
            {
                HorizontalAlignment = this.HorizontalAlignment,
                LineSpacing = this.LineSpacing,
                ListInfo = this.ListInfo
            };
        }

        /// <summary>
        /// This works like Clone but builds the inlines from oqEm(a).
        /// </summary>
        internal override zFC.InlineElement UFkY(bool a) => new B5e(this.oqEm(a), (qrr0.BrrQ) null) {
            HorizontalAlignment = this.HorizontalAlignment,
            LineSpacing = this.LineSpacing,
            ListInfo = this.ListInfo
        };

        /// <summary>
        /// After a trailing WFl a new plain run is added with the WFl's owner (GetOwner()); otherwise the
        /// space is appended to the run from sFkB().
        /// </summary>
        public void YqEv()
        {
            var rfo = FHt.jHD.Last<zFC.InlineElement>(this.Inlines);
            if (rfo is QFz.WFl)
            {
                var inline = new U5V.I5K(" ", this.sFkB());
                inline.SetOwner(rfo.GetOwner());
                this.Inlines.Add(inline);
            }
            else
                this.sFkB().Text += " ";
        }

        public override void WFkd()
        {
            base.WFkd();
            // When pqo reports true for the list after the base step, an empty plain run with no
            // bag is appended.
            if (!FHt.jHD.pqo(this.Inlines))
                return;

            this.Inlines.Add((zFC.InlineElement) new U5V.I5K("", null));
        }

        /// <summary>
        /// ListInfo is not included in this text.
        /// </summary>
        public override string ToString() => base.ToString() + "\nContent: " + this.Text + "\nHorizontalAlignment: " + this.HorizontalAlignment.ToString() + "\nLineSpacing: " + this.LineSpacing.ToString();
    }
}
