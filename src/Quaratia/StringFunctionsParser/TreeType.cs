/*
 * Operator singletons for the tree: each subclass renders as an IFunctionLib string through
 * ToString and reports the Type its expression yields. Binary operators pick Float or Int when
 * Numeric holds and Boolean when a subclass switches it off, Addition leaves its result Unknown,
 * and unary operators pass their operand's Type through. Internal constructors keep other
 * assemblies from creating instances, so code works with the shared static fields.
 */
using System;

namespace Quaratia.StringFunctionsParser
{
    public abstract class BinaryOp : Operator
    {
        public static readonly Addition Addition = new Addition();
        public static readonly Concatenation Concatenation = new Concatenation();
        public static readonly Subtraction Subtraction = new Subtraction();
        public static readonly Multiplication Multiplication = new Multiplication();
        public static readonly Division Division = new Division();
        /// <summary>
        /// The new modifier is needed because this field's name hides the inherited static
        /// object.Equals(object, object).
        /// </summary>
        public static new readonly Equals Equals = new Equals();
        public static readonly NotEquals NotEquals = new NotEquals();
        public static readonly Less Less = new Less();
        public static readonly LessOrEqual LessOrEqual = new LessOrEqual();
        public static readonly Greater Greater = new Greater();
        public static readonly GreaterOrEqual GreaterOrEqual = new GreaterOrEqual();
        public static readonly And And = new And();
        public static readonly Or Or = new Or();

        protected BinaryOp() {}

        /// <summary>
        /// Uses the operands' declared Type, not Type_: Int with Float gives Float, and Int with
        /// Int gives Int, so Division of two Ints reports Int. When Numeric is false, the result is
        /// Boolean whatever the operands are.
        /// </summary>
        public virtual Type ResultType(Tree.Node a, Tree.Node b)
        {
            if (Numeric)
            {
                if (a.Type == Type.Float || b.Type == Type.Float)
                    return Type.Float;
                return Type.Int;
            }

            return Type.Boolean;
        }

        /// <summary>
        /// Subclasses return false here, which makes ResultType report Boolean instead of a numeric
        /// type.
        /// </summary>
        protected virtual bool Numeric => true;
    }

    public class Or : BinaryOp
    {
        internal Or() {}

        public override string ToString() { return IFunctionLib.Or; }

        /// <summary>
        /// Or takes the non-numeric branch, so its ResultType is Boolean.
        /// </summary>
        protected override bool Numeric => false;
    }

    public class Addition : BinaryOp
    {
        internal Addition() {}

        /// <summary>
        /// Returns Unknown regardless of the operands, bypassing the numeric rule in the base.
        /// </summary>
        public override Type ResultType(Tree.Node a, Tree.Node b) { return Type.Unknown; }

        public override string ToString() { return IFunctionLib.Addition; }
    }

    public class Subtraction : BinaryOp
    {
        internal Subtraction() {}

        public override string ToString() { return IFunctionLib.Subtraction; }
    }

    public class Multiplication : BinaryOp
    {
        internal Multiplication() {}

        public override string ToString() { return IFunctionLib.Multiplication; }
    }

    public class Division : BinaryOp
    {
        internal Division() {}

        public override string ToString() { return IFunctionLib.Division; }
    }

    public class Equals : BinaryOp
    {
        internal Equals() {}

        public override string ToString() { return IFunctionLib.Equals; }

        protected override bool Numeric => false;
    }

    public class NotEquals : BinaryOp
    {
        internal NotEquals() {}

        public override string ToString() { return IFunctionLib.NotEquals; }

        protected override bool Numeric => false;
    }

    public class LessOrEqual : BinaryOp
    {
        internal LessOrEqual() {}

        public override string ToString() { return IFunctionLib.LessOrEqual; }

        protected override bool Numeric => false;
    }

    public class GreaterOrEqual : BinaryOp
    {
        internal GreaterOrEqual() {}

        public override string ToString() { return IFunctionLib.GreaterOrEqual; }

        protected override bool Numeric => false;
    }

    public class Greater : BinaryOp
    {
        internal Greater() {}

        public override string ToString() { return IFunctionLib.Greater; }

        protected override bool Numeric => false;
    }

    public abstract class UnaryOp : Operator
    {
        public static readonly UnaryPlus Plus = new UnaryPlus();
        public static readonly UnaryMinus Minus = new UnaryMinus();
        public static readonly Not Not = new Not();

        protected UnaryOp() {}

        /// <summary>
        /// Returns the operand's declared Type unchanged; this holds for Plus, Minus and Not alike,
        /// because the method is not virtual.
        /// </summary>
        public Type ResultType(Tree.Node a) { return a.Type; }
    }

    public class UnaryPlus : UnaryOp
    {
        internal UnaryPlus() {}

        /// <summary>
        /// Renders with the same IFunctionLib.Addition text as binary Addition.
        /// </summary>
        public override string ToString() { return IFunctionLib.Addition; }
    }

    public class UnaryMinus : UnaryOp
    {
        internal UnaryMinus() {}

        public override string ToString() { return IFunctionLib.UnaryMinus; }
    }

    public class Not : UnaryOp
    {
        internal Not() {}

        public override string ToString() { return IFunctionLib.Not; }
    }
}
