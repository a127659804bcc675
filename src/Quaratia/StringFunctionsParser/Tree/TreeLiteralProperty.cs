/*
 * Leaf and accessor nodes of the expression tree. A literal wraps a raw value and derives both its
 * node name and value string from that value. A property node pairs a target node with an Oper.
 */
using System;

namespace Quaratia.StringFunctionsParser.Tree
{
    public partial class Literal : Node
    {
        private readonly object value;

        /// <summary>
        /// ValueToString is evaluated twice, giving the same text for name and value.
        /// </summary>
        public Literal(Type type_, object value_) : base(ValueToString(value_), type_, ValueToString(value_))
        {
            value = value_;
        }

        /// <summary>
        /// Doubles and bools use the invariant culture so the text does not depend on the current
        /// locale, e.g. 1.5 gives "1.5", never "1,5"; other values use their own ToString, and a
        /// null value throws here.
        /// </summary>
        private static string ValueToString(object value)
        {
            if (value is double)
            {
                double double_ = (double)value;
                return double_.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            if (value is bool)
            {
                bool bool_ = (bool)value;
                return bool_.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            return value.ToString();
        }

        public object Value_ => value;

        /// <summary>
        /// Direct casts throw InvalidCastException when the value is not of that type, so check
        /// IsFloat or IsBool first.
        /// </summary>
        public double ValueFloat => (double)Value_;
        public bool ValueBool => (bool)Value_;

        /// <summary>
        /// Uses the culture-dependent ToString, so for doubles it can differ from the invariant
        /// text held in the node's name and value.
        /// </summary>
        public string View => Value_.ToString();

        public bool IsFloat => Value_ is double;
        public bool IsBool => Value_ is bool;
    }

    public class Property : Node
    {
        private readonly Node target;
        private readonly Oper oper;

        public Property(string name_, Type type_, string value_, Node target_, Oper oper_) : base(name_, type_, value_)
        {
            target = target_;
            oper = oper_;
        }

        public Node Target => target;
        public Oper Oper => oper;
    }
}
