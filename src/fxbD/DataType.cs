/*
 * Shared single instances of each data kind, plus the rule for the type an operator over two
 * tokens yields. GetResultType gives Boolean when a subclass turns Numeric off. Otherwise it gives
 * Float if either operand's declared type is Float, else Int.
 */
namespace fxbD
{
    using kxbK;
    using Uxbp;
    using jxbU;
    using RxbI;
    using uxb9;
    using QxbN;
    using wxbf;
    using rxbz;
    using lxbV;
    using jxbh;
    using vxbl;
    using ixbY;
    using Fxb0;
    using gxbB;
    using gxbw;
    using Mxbv;
    using HxbJ;
    using dxb5;
	using Quaratia.StringFunctionsParser;
	using YxyQ;

    public abstract class DataType : DataTypeBase
    {
        public static readonly EmptyDataType Empty = new EmptyDataType();
        public static readonly MagicDataType Magic = new MagicDataType();
        public static readonly gxbg Integer = new gxbg();
        public static readonly BooleanDataType Boolean = new BooleanDataType();
        public static readonly FloatDataType Float = new FloatDataType();
        public static readonly StringDataType String = new StringDataType();
        public static readonly DateDataType Date = new DateDataType();
        public static readonly fxbk Timestamp = new fxbk();
        public static readonly TimeDataType Time = new TimeDataType();
        public static readonly DateTimeDataType DateTime = new DateTimeDataType();
        public static readonly ImageDataType Image = new ImageDataType();
        public static readonly AnyDataType Any = new AnyDataType();
        public static readonly yxb2 Error = new yxb2();
        /// <summary>
        /// Defaults to true; a subclass that overrides it to false makes every result Boolean,
        /// whatever the operands are.
        /// </summary>
        protected virtual bool Numeric => true;

        public virtual Type GetResultType(Token left, Token right)
        {
            if (!Numeric)
                return Type.Boolean;
            // Only declared types are checked, not resolved ones. For example, Int with Float
            // gives Float, Int with Int gives Int, and a String with an Int also gives Int. While
            // Numeric is true, a null left or right throws a NullReferenceException.
            if (left.Type == Type.Float)
                return Type.Float;
            if (right.Type == Type.Float)
                return Type.Float;
            return Type.Int;
        }

        protected DataType() {
        }
    }
}
