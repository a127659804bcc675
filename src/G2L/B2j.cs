/*
 * Holds one run of text with its font and decoration settings, filled in by one of three
 * constructors: from a j27 source, from an existing B2j with new text, or from a font and colour.
 * Most settings are readonly after construction. Family, weight and colour can be changed inside
 * the assembly, and character spacing can be changed by anyone. Equality compares text and font
 * settings with a size tolerance, and compares underline and colour only on request. The hash uses
 * only the text and font fields. The run also acts as a leaf inline and can export its main
 * settings as a dictionary.
 */
using a9v;
using dxAN = xxAk.dxAN;
using Quaratia.Platform;
using NxAU = nxAg.NxAU;
using j27 = x2q.j27;
using gxAJ = pxAF.gxAJ;

namespace G2L
{
    using StringTable = wxDc.FxDB;
    public partial class B2j:l92,N90.Q9t
    {
        private readonly string text;
        private string family;
        private readonly double size;
        private int weight;
        private readonly AxFontStyle style;
        private readonly int stretch;
        private readonly bool underline;
        private readonly Baseline baseline;
        private readonly bool strikethrough;
        private NxAU color;
        private double characterSpacing;
        /// <summary>
        /// Each constructor sets this from Text.Length, and because text is readonly the two stay
        /// in step.
        /// </summary>
        private readonly int length;
        public string Text => this.text;
        
        public string Family
        {
            get
            {
                return this.family;
            }
            internal set
            {
                this.family = value;
            }
        }
        
        public double Size => this.size;
        
        public int Weight
        {
            get
            {
                return this.weight;
            }
            internal set
            {
                this.weight = value;
            }
        }
        
        public AxFontStyle Style => this.style;
        
        public int Stretch => this.stretch;
        
        public bool Underline => this.underline;
        
        public Baseline TextBaseline => this.baseline;

        public bool Strikethrough => this.strikethrough;
        
        public NxAU Color
        {
            get
            {
                return this.color;
            }
            internal set
            {
                this.color = value;
            }
        }
        
        /// <summary>
        /// Replaces Color with the value that nm7U returns for the given amount, and the previous
        /// colour is not kept.
        /// </summary>
        internal void jvOp(double amount)
        {
            this.Color = this.Color.nm7U(amount);
        }
        
        public double CharacterSpacing
        {
            get
            {
                return this.characterSpacing;
            }
            set
            {
                this.characterSpacing = value;
            }
        }
        
        public int Length => this.length;
        
        /// <summary>
        /// Reads the current family, weight, style and stretch, so changes made through the
        /// internal setters show up in the result. Size is not passed, and the last argument is
        /// always 0.0.
        /// </summary>
        public dxAN evON()
        {
            return new dxAN(this.Family, this.Weight, this.Style, this.Stretch, 0.0);
        }
        
        public B2j(j27 source)
        {
            // Each constructor makes this call before it assigns any field.
            VxDz.txDm.oWct5B();
            this.text = source.Text;
            this.length = this.Text.Length;
            // Family, weight, style and stretch all come from the single dxAN that am2A returns,
            // not from source directly.
            dxAN typeface = source.Typeface.am2A();
            this.Family = typeface.Family;
            this.size = source.Size;
            this.Weight = typeface.Weight;
            this.style = typeface.Style;
            this.stretch = typeface.Stretch;
            this.underline = source.Underline;
            this.Color = source.Color;
            this.baseline = source.TextBaseline;
            this.strikethrough = source.Strikethrough;
            // The cast narrows spacing to float precision before it is stored as a double, so 0.1
            // is kept as about 0.10000000149.
            this.CharacterSpacing = (float)source.CharacterSpacing;
        }
        
        /// <summary>
        /// Copies every setting from source but takes new text, so Length follows the new text. A
        /// null text makes the Length read throw.
        /// </summary>
        public B2j(B2j source, string text)
        {
            VxDz.txDm.oWct5B();
            this.text = text;
            this.length = this.Text.Length;
            this.Family = source.Family;
            this.size = source.Size;
            this.Weight = source.Weight;
            this.style = source.Style;
            this.stretch = source.Stretch;
            this.underline = source.Underline;
            this.baseline = source.TextBaseline;
            this.strikethrough = source.Strikethrough;
            this.CharacterSpacing = source.CharacterSpacing;
            this.Color = source.Color;
        }
        
        internal B2j(string text, gxAJ font, NxAU color)
        {
            VxDz.txDm.oWct5B();
            // Text goes through global::MelsaVan.StringExtensions.NormalizeLineBreaks before storage, and Length counts the converted
            // string.
            this.text = global::MelsaVan.StringExtensions.NormalizeLineBreaks(text);
            this.length = this.Text.Length;
            this.Family = font.Family;
            // Size comes from the font's nm5U result. Baseline and strikethrough are not assigned
            // in this constructor and keep their default values.
            this.size = font.nm5U();
            this.Weight = font.Weight;
            this.style = font.Style;
            this.stretch = font.Stretch;
            this.CharacterSpacing = font.CharacterSpacing;
            this.underline = font.Underline;
            this.Color = color;
        }
        
        /// <summary>
        /// Compares any two objects. When left is not null it defers to left.Equals. Otherwise it
        /// returns true only when right is null too.
        /// </summary>
        public static bool op_Equality(object left, object right)
        {
            if (left != null)
                return left.Equals(right);
            return right == null;
        }
        
        public static bool op_Inequality(object left, object right)
        {
            return !B2j.op_Equality(left, right);
        }
        
        public override bool Equals(object obj)
        {
            // Passes false, so plain equality ignores underline and colour. An obj that is not a
            // B2j becomes null and compares unequal.
            return this.jvOn(obj as B2j, false);
        }
        
        public bool jvOn(B2j other, bool compareDecorations)
        {
            // A null other makes this return false. For a non-null other, op_Inequality calls
            // other.Equals(null), which yields false, so the check passes.
            if (!B2j.op_Inequality(other, null))
                return false;
            // Sizes count as equal within 1E-05, so 12.0 and 12.000004 match. Every other field in
            // this check must match exactly.
            if (!(this.Text == other.Text) || !(this.Family == other.Family) || !global::Shared.Numerics.NumberExtensions.IsNear(this.Size, other.Size, 1E-05) || this.Weight != other.Weight || this.Style != other.Style || this.Stretch != other.Stretch)
                return false;
            if (compareDecorations && (this.Underline != other.Underline || !(this.Color == other.Color)))
                return false;
            // Baseline, strikethrough and spacing are compared whether or not decorations are.
            if (this.TextBaseline != other.TextBaseline || this.Strikethrough != other.Strikethrough)
                return false;
            return this.CharacterSpacing == other.CharacterSpacing;
        }
        
        public override int GetHashCode()
        {
            // Folds six fields by multiplying the running value by 397 and XORing in the next
            // hash. Underline, colour, baseline, strikethrough and spacing are left out, so runs
            // that differ only in those share a hash.
            return ((((this.Text.GetHashCode() * 397 ^ this.Family.GetHashCode()) * 397 ^ this.Size.GetHashCode()) * 397 ^ this.Weight.GetHashCode()) * 397 ^ this.Style.GetHashCode()) * 397 ^ this.Stretch.GetHashCode();
        }
        
        public override string ToString()
        {
            // The placeholders in this format can refer only to the nine values set below, at
            // indexes 0 to 8.
            string format = StringTable.bJku(366708);
            object[] values = new object[9];
            values[0] = this.GetType().Name;
            // Text is escaped before formatting, and colour is rendered through Am7z.
            values[1] = global::MelsaVan.StringExtensions.Escape(this.Text);
            values[2] = this.Family;
            values[3] = this.Size;
            values[4] = this.Weight;
            values[5] = this.Style;
            values[6] = this.Stretch;
            values[7] = global::MelsaVan.StringExtensions.ToText(this.Underline);
            NxAU currentColor = this.Color;
            values[8] = currentColor.Am7z();
            return string.Format(format, values);
        }
        
        /// <summary>
        /// The run as a dictionary of its settings, tagged with its kind (build B's I5K.HFZQ). The
        /// kind, text, family, weight, style and stretch keys are pinned by DalvoBex.LxHj against its
        /// B twin Quaratia.RP.Publish.DocSerializer. The kind's value is a stored type name whose
        /// build C id is not known, so the class name stands in; the size, underline, colour,
        /// baseline, spacing and strikethrough keys are hidden strings whose build C ids are not
        /// known, so those entries are left out.
        /// </summary>
        internal CmB.kmo yvOS()
        {
            // A new dictionary is built on each call and ends up with six entries.
            CmB.kmo dict = new CmB.kmo();
            dict.Add(StringTable.bJku(96274), (QxsL.kxsj)nameof(B2j));
            dict.Add(StringTable.bJku(80194), (QxsL.kxsj)this.Text);
            dict.Add(StringTable.bJku(366658), (QxsL.kxsj)this.Family);
            dict.Add(StringTable.bJku(366674), (QxsL.kxsj)this.Weight);
            // Style is stored as its integer value, not its name.
            dict.Add(StringTable.bJku(35792), (QxsL.kxsj)(int)this.Style);
            dict.Add(StringTable.bJku(366690), (QxsL.kxsj)this.Stretch);
            return dict;
        }

        /// <summary>A run holds no further inlines.</summary>
        System.Collections.Generic.IEnumerable<N90.Q9t> N90.Q9t.Inlines => new N90.Q9t[0];

        /// <summary>A run's only text run is itself.</summary>
        System.Collections.Generic.IEnumerable<l92> N90.Q9t.cCYH()
        {
            // A fresh one-element array is created on each call.
            return new l92[] { this };
        }

        CmB.kmo l92.BCFY()
        {
            // The l92 export only delegates to yvOS, so both give the same dictionary contents.
            return this.yvOS();
        }
    }
}
