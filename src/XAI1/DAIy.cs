/*
 * Exposes a flat set of layout and appearance settings over the keyed property store inherited
 * from mAra<eOzD>. These cover border, line pattern, corner radius, fill, the four paddings, wrap
 * and orientation, item spacing and colors, paging, and a local-default flag. Each setting has a
 * typed accessor that indexes by its PName key and returns the entry cast to WAUM of the value
 * type. Each also has a getter and setter, as a property or a method pair, that reads that
 * wrapper's Value and writes back through VArz under the same key.
 */
namespace XAI1
{
    using System;
    using System.Collections.Generic;
    using aOzC;
    using Quaratia.Constants;
    using Quaratia.Platform;
    using cAUL;
    using gAlY;
    using iAr7;

    /// <summary>
    /// Fixes the style type to eOzD and, unlike the abstract kAyo, can be instantiated directly.
    /// </summary>
    public class DAIy : mAra<eOzD>
    {
        /// <summary>
        /// Both constructors only forward the styles to the base, and this form also accepts none.
        /// </summary>
        public DAIy(params eOzD[] styles)
            : base(styles)
        {
        }

        public DAIy(System.Collections.Generic.IEnumerable<eOzD> styles)
            : base(styles)
        {
        }

        /// <summary>
        /// Returns a new, empty DAIy, so code that holds only an mAra&lt;eOzD&gt; can obtain
        /// another object of this concrete type.
        /// </summary>
        public override mAra<eOzD> Create() => new DAIy(System.Array.Empty<eOzD>());

        /// <summary>
        /// Accessors return the WAUM wrapper rather than its value, so its flags stay available to
        /// the XA19 helpers. Each assumes the entry under its key holds exactly that WAUM type, or
        /// the cast fails.
        /// </summary>
        public WAUM<qAlB> bAIU()
        {
            return (WAUM<qAlB>)this[PName.BORDER_FILL];
        }

        public WAUM<double> SAIA()
        {
            return (WAUM<double>)this[PName.BORDER_WIDTH];
        }

        public WAUM<LineStyle> DAIq()
        {
            return (WAUM<LineStyle>)this[PName.LINE_PATTERN];
        }

        public WAUM<double> AAIF()
        {
            return (WAUM<double>)this[PName.CORNER_RADIUS];
        }

        public WAUM<qAlB> JAI9()
        {
            return (WAUM<qAlB>)this[PName.FILL];
        }

        /// <summary>
        /// Padding is kept as four separate double entries, one per side, each with its own
        /// accessor and property.
        /// </summary>
        public WAUM<double> UAIT()
        {
            return (WAUM<double>)this[PName.PADDING_LEFT];
        }

        public WAUM<double> TAIb()
        {
            return (WAUM<double>)this[PName.PADDING_TOP];
        }

        public WAUM<double> gAIB()
        {
            return (WAUM<double>)this[PName.PADDING_RIGHT];
        }

        public WAUM<double> gAI3()
        {
            return (WAUM<double>)this[PName.PADDING_BOTTOM];
        }

        /// <summary>
        /// Wrap is stored as an int, while Vertical is a separate bool entry, so the two are read
        /// and set independently.
        /// </summary>
        public WAUM<int> QAIE()
        {
            return (WAUM<int>)this[PName.WRAP];
        }

        public WAUM<bool> IAIt()
        {
            return (WAUM<bool>)this[PName.VERTICAL];
        }

        public WAUM<double> bAIm()
        {
            return (WAUM<double>)this[PName.HORIZONTAL_SPACING];
        }

        public WAUM<double> PAIo()
        {
            return (WAUM<double>)this[PName.VERTICAL_SPACING];
        }

        /// <summary>
        /// The alternate-color flag and the alternate color are separate entries, read and written
        /// by separate members.
        /// </summary>
        public WAUM<qAlB> mAIf()
        {
            return (WAUM<qAlB>)this[PName.ITEM_BACK_COLOR];
        }

        public WAUM<bool> WAIn()
        {
            return (WAUM<bool>)this[PName.ITEM_HAS_ALT_COLOR];
        }

        public WAUM<qAlB> dAI0()
        {
            return (WAUM<qAlB>)this[PName.ITEM_ALT_COLOR];
        }

        public WAUM<int> uAIX()
        {
            return (WAUM<int>)this[PName.ITEMS_PER_PAGE];
        }

        public WAUM<int> AAIS()
        {
            return (WAUM<int>)this[PName.START_PAGE];
        }

        public WAUM<bool> UAIK()
        {
            return (WAUM<bool>)this[PName.LOAD_LOCAL_DEFAULT];
        }

        /// <summary>
        /// The getters and setters from here on differ only in form: some are C# properties and
        /// others are method pairs, and both read the accessor's Value and write through VArz under
        /// that accessor's key.
        /// </summary>
        public qAlB DAIa()
        {
            return this.bAIU().Value;
        }

        public void pAIk(qAlB value)
        {
            this.VArz(PName.BORDER_FILL, value);
        }

        public double BorderWidth
        {
            get => this.SAIA().Value;
            set => this.VArz(PName.BORDER_WIDTH, (object)value);
        }

        /// <summary>
        /// Reads the LINE_PATTERN value, which uAI6 writes.
        /// </summary>
        public LineStyle SAIR()
        {
            return this.DAIq().Value;
        }

        public void uAI6(LineStyle value)
        {
            this.VArz(PName.LINE_PATTERN, (object)value);
        }

        public double CornerRadius
        {
            get => this.AAIF().Value;
            set => this.VArz(PName.CORNER_RADIUS, (object)value);
        }

        public qAlB QAI8()
        {
            return this.JAI9().Value;
        }

        public void NAIJ(qAlB value)
        {
            this.VArz(PName.FILL, value);
        }

        public double PaddingLeft
        {
            get => this.UAIT().Value;
            set => this.VArz(PName.PADDING_LEFT, (object)value);
        }

        public double PaddingTop
        {
            get => this.TAIb().Value;
            set => this.VArz(PName.PADDING_TOP, (object)value);
        }

        public double PaddingRight
        {
            get => this.gAIB().Value;
            set => this.VArz(PName.PADDING_RIGHT, (object)value);
        }

        public double PaddingBottom
        {
            get => this.gAI3().Value;
            set => this.VArz(PName.PADDING_BOTTOM, (object)value);
        }

        public int Wrap
        {
            get => this.QAIE().Value;
            set => this.VArz(PName.WRAP, (object)value);
        }

        public bool Vertical
        {
            get => this.IAIt().Value;
            set => this.VArz(PName.VERTICAL, (object)value);
        }

        /// <summary>
        /// XAyO and iAyA read and write HORIZONTAL_SPACING, and HAyq and QAyL do the same for
        /// VERTICAL_SPACING.
        /// </summary>
        public double XAyO()
        {
            return this.bAIm().Value;
        }

        public void iAyA(double value)
        {
            this.VArz(PName.HORIZONTAL_SPACING, (object)value);
        }

        public double HAyq()
        {
            return this.PAIo().Value;
        }

        public void QAyL(double value)
        {
            this.VArz(PName.VERTICAL_SPACING, (object)value);
        }

        public qAlB QAys()
        {
            return this.mAIf().Value;
        }

        public void OAy9(qAlB value)
        {
            this.VArz(PName.ITEM_BACK_COLOR, value);
        }

        /// <summary>
        /// pAyT and lAyj handle the alternate-color flag, and cAyi and xAyB handle the color
        /// itself.
        /// </summary>
        public bool pAyT()
        {
            return this.WAIn().Value;
        }

        public void lAyj(bool value)
        {
            this.VArz(PName.ITEM_HAS_ALT_COLOR, (object)value);
        }

        public qAlB cAyi()
        {
            return this.dAI0().Value;
        }

        public void xAyB(qAlB value)
        {
            this.VArz(PName.ITEM_ALT_COLOR, value);
        }

        /// <summary>
        /// pAy3 and fAyG handle ITEMS_PER_PAGE. These members do no range check, so a zero or
        /// negative count reaches VArz as given.
        /// </summary>
        public int pAy3()
        {
            return this.uAIX().Value;
        }

        public void fAyG(int value)
        {
            this.VArz(PName.ITEMS_PER_PAGE, (object)value);
        }

        public int StartPage
        {
            get => this.AAIS().Value;
            set => this.VArz(PName.START_PAGE, (object)value);
        }

        /// <summary>
        /// Reads the LOAD_LOCAL_DEFAULT flag, which vAym writes.
        /// </summary>
        public bool iAyd()
        {
            return this.UAIK().Value;
        }

        public void vAym(bool value)
        {
            this.VArz(PName.LOAD_LOCAL_DEFAULT, (object)value);
        }
    }
}
