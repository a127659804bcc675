/*
 * Gives typed access to a style stack of eOzD entries covering border, fill, padding, layout, item
 * colour and paging keys. Each accessor method looks up the entry for one PName key and casts it
 * to its DataProperty<T>. The getter methods and properties return that entry's Value, and the
 * setters write a new value under the same key through SetValue. Every read goes back through the
 * indexer, so no value is cached in this class.
 */
namespace XAI1
{
    using System;
    using System.Collections.Generic;
    using aOzC;
    using Quaratia.Constants;
    using Quaratia.Platform;
    using Quaratia.DataModel.Properties;
    using gAlY;
    using Quaratia.Styling;

    public class DAIy : StyleStack<eOzD>
    {
        public DAIy(params eOzD[] styles)
            : base(styles)
        {
        }

        public DAIy(System.Collections.Generic.IEnumerable<eOzD> styles)
            : base(styles)
        {
        }

        /// <summary>
        /// Create returns a new DAIy holding no styles, so a caller of the base factory gets this
        /// subtype rather than a plain StyleStack.
        /// </summary>
        public override StyleStack<eOzD> Create() => new DAIy(System.Array.Empty<eOzD>());

        public DataProperty<qAlB> bAIU()
        {
            // The cast throws if the BORDER_FILL entry is not a DataProperty<qAlB>; the accessors
            // below follow the same pattern, and the getters built on them fail the same way.
            return (DataProperty<qAlB>)this[PName.BORDER_FILL];
        }

        public DataProperty<double> SAIA()
        {
            return (DataProperty<double>)this[PName.BORDER_WIDTH];
        }

        public DataProperty<LineStyle> DAIq()
        {
            return (DataProperty<LineStyle>)this[PName.LINE_PATTERN];
        }

        public DataProperty<double> AAIF()
        {
            return (DataProperty<double>)this[PName.CORNER_RADIUS];
        }

        public DataProperty<qAlB> JAI9()
        {
            return (DataProperty<qAlB>)this[PName.FILL];
        }

        /// <summary>
        /// The four padding sides use separate keys with no shared value here; each is read and
        /// written on its own.
        /// </summary>
        public DataProperty<double> UAIT()
        {
            return (DataProperty<double>)this[PName.PADDING_LEFT];
        }

        public DataProperty<double> TAIb()
        {
            return (DataProperty<double>)this[PName.PADDING_TOP];
        }

        public DataProperty<double> gAIB()
        {
            return (DataProperty<double>)this[PName.PADDING_RIGHT];
        }

        public DataProperty<double> gAI3()
        {
            return (DataProperty<double>)this[PName.PADDING_BOTTOM];
        }

        /// <summary>
        /// WRAP is stored as an int, while VERTICAL next to it is a bool; the cast type must match
        /// what is stored under each key.
        /// </summary>
        public DataProperty<int> QAIE()
        {
            return (DataProperty<int>)this[PName.WRAP];
        }

        public DataProperty<bool> IAIt()
        {
            return (DataProperty<bool>)this[PName.VERTICAL];
        }

        public DataProperty<double> bAIm()
        {
            // Horizontal and vertical spacing are read by XAyO and HAyq and written by iAyA and
            // QAyL.
            return (DataProperty<double>)this[PName.HORIZONTAL_SPACING];
        }

        public DataProperty<double> PAIo()
        {
            return (DataProperty<double>)this[PName.VERTICAL_SPACING];
        }

        public DataProperty<qAlB> mAIf()
        {
            // ITEM_BACK_COLOR, ITEM_HAS_ALT_COLOR and ITEM_ALT_COLOR are three separate entries;
            // this class reads the alternate colour and its flag independently and does not
            // combine them.
            return (DataProperty<qAlB>)this[PName.ITEM_BACK_COLOR];
        }

        public DataProperty<bool> WAIn()
        {
            return (DataProperty<bool>)this[PName.ITEM_HAS_ALT_COLOR];
        }

        public DataProperty<qAlB> dAI0()
        {
            return (DataProperty<qAlB>)this[PName.ITEM_ALT_COLOR];
        }

        /// <summary>
        /// ITEMS_PER_PAGE and START_PAGE are plain ints with no range check here; zero or negative
        /// values are passed to SetValue as given.
        /// </summary>
        public DataProperty<int> uAIX()
        {
            return (DataProperty<int>)this[PName.ITEMS_PER_PAGE];
        }

        public DataProperty<int> AAIS()
        {
            return (DataProperty<int>)this[PName.START_PAGE];
        }

        public DataProperty<bool> UAIK()
        {
            return (DataProperty<bool>)this[PName.LOAD_LOCAL_DEFAULT];
        }

        /// <summary>
        /// DAIa and pAIk form the get/set pair for BORDER_FILL; the same method-pair split is used
        /// for line pattern, fill, spacing, item colours, items per page and the local-default
        /// flag.
        /// </summary>
        public qAlB DAIa()
        {
            return this.bAIU().Value;
        }

        /// <summary>
        /// Setters write by key through SetValue, not through the wrapper returned by the accessor.
        /// </summary>
        public void pAIk(qAlB value)
        {
            this.SetValue(PName.BORDER_FILL, value);
        }

        /// <summary>
        /// BorderWidth boxes the double before passing it by key, whereas the qAlB setters pass
        /// their value without the explicit object cast.
        /// </summary>
        public double BorderWidth
        {
            get => this.SAIA().Value;
            set => this.SetValue(PName.BORDER_WIDTH, (object)value);
        }

        public LineStyle SAIR()
        {
            return this.DAIq().Value;
        }

        public void uAI6(LineStyle value)
        {
            this.SetValue(PName.LINE_PATTERN, (object)value);
        }

        public double CornerRadius
        {
            get => this.AAIF().Value;
            set => this.SetValue(PName.CORNER_RADIUS, (object)value);
        }

        public qAlB QAI8()
        {
            return this.JAI9().Value;
        }

        public void NAIJ(qAlB value)
        {
            this.SetValue(PName.FILL, value);
        }

        public double PaddingLeft
        {
            get => this.UAIT().Value;
            set => this.SetValue(PName.PADDING_LEFT, (object)value);
        }

        public double PaddingTop
        {
            get => this.TAIb().Value;
            set => this.SetValue(PName.PADDING_TOP, (object)value);
        }

        public double PaddingRight
        {
            get => this.gAIB().Value;
            set => this.SetValue(PName.PADDING_RIGHT, (object)value);
        }

        public double PaddingBottom
        {
            get => this.gAI3().Value;
            set => this.SetValue(PName.PADDING_BOTTOM, (object)value);
        }

        public int Wrap
        {
            get => this.QAIE().Value;
            set => this.SetValue(PName.WRAP, (object)value);
        }

        public bool Vertical
        {
            get => this.IAIt().Value;
            set => this.SetValue(PName.VERTICAL, (object)value);
        }

        public double XAyO()
        {
            return this.bAIm().Value;
        }

        public void iAyA(double value)
        {
            this.SetValue(PName.HORIZONTAL_SPACING, (object)value);
        }

        public double HAyq()
        {
            return this.PAIo().Value;
        }

        public void QAyL(double value)
        {
            this.SetValue(PName.VERTICAL_SPACING, (object)value);
        }

        public qAlB QAys()
        {
            return this.mAIf().Value;
        }

        public void OAy9(qAlB value)
        {
            this.SetValue(PName.ITEM_BACK_COLOR, value);
        }

        public bool pAyT()
        {
            return this.WAIn().Value;
        }

        public void lAyj(bool value)
        {
            this.SetValue(PName.ITEM_HAS_ALT_COLOR, (object)value);
        }

        public qAlB cAyi()
        {
            return this.dAI0().Value;
        }

        public void xAyB(qAlB value)
        {
            this.SetValue(PName.ITEM_ALT_COLOR, value);
        }

        public int pAy3()
        {
            return this.uAIX().Value;
        }

        public void fAyG(int value)
        {
            this.SetValue(PName.ITEMS_PER_PAGE, (object)value);
        }

        /// <summary>
        /// StartPage is exposed as a property while ITEMS_PER_PAGE uses the pAy3/fAyG method pair;
        /// both read and write through the same indexer and SetValue path.
        /// </summary>
        public int StartPage
        {
            get => this.AAIS().Value;
            set => this.SetValue(PName.START_PAGE, (object)value);
        }

        public bool iAyd()
        {
            return this.UAIK().Value;
        }

        /// <summary>
        /// vAym writes LOAD_LOCAL_DEFAULT by key, and iAyd reads it back through UAIK, so a read
        /// after a write returns whatever the stack then holds for that key.
        /// </summary>
        public void vAym(bool value)
        {
            this.SetValue(PName.LOAD_LOCAL_DEFAULT, (object)value);
        }
    }
}
