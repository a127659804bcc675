/*
 * Expression tree nodes that combine child nodes through a binary or unary operator, keeping the
 * operator and operands read-only after construction. The node's type is fixed in the base
 * constructor call: a binary node asks its operator for a result type computed from both operands,
 * while a unary node simply takes its operand's type.
 */
namespace Quaratia.StringFunctionsParser.Tree
{
    public partial class BinaryOpExpression : Node
    {
        private readonly BinaryOp op;
        private readonly Node left;
        private readonly Node right;

        /// <summary>
        /// ResultType runs inside the base constructor call, before the fields are assigned, so it
        /// can rely only on its arguments.
        /// </summary>
        public BinaryOpExpression(string name_, string value_, BinaryOp op_, Node left_, Node right_) : base(name_, op_.ResultType(left_, right_), value_)
        {
            op = op_;
            left = left_;
            right = right_;
        }

        public BinaryOp Op => op;
        public Node Left => left;
        public Node Right => right;

        public override string ToString()
        {
            // Joins the string forms of left, operator and right with single spaces; this method
            // adds no parentheses around nested children.
            return left + " " + op + " " + right;
        }
    }

    public partial class UnaryOpExpression : Node
    {
        private readonly UnaryOp op;
        private readonly Node operand;

        public UnaryOpExpression(string name_, string value_, UnaryOp op_, Node operand_) : base(name_, operand_.Type, value_)
        {
            op = op_;
            operand = operand_;
        }

        public UnaryOp Op => op;
        public Node Operand => operand;

        public override string ToString()
        {
            // Prefix form with no space between the operator and its operand.
            return op.ToString() + operand;
        }
    }

    public class Parenthesis : Node
    {
        private readonly Node inner;

        private Parenthesis(string name_, Type type_, string value_) : base(name_, type_, value_) {}

        public Node Inner => inner;
    }
}
