/*
 * Tree nodes for operator expressions: a binary node keeps its operator singleton plus left and
 * right subtrees, a unary node keeps its operator and one operand, and a parenthesis node wraps
 * one inner node.
 */
namespace Quaratia.StringFunctionsParser.Tree
{
    public partial class BinaryOpExpression : Node
    {
        private readonly BinaryOp op;
        private readonly Node left;
        private readonly Node right;

        public BinaryOp Op => op;
        public Node Left => left;
        public Node Right => right;
    }

    public partial class UnaryOpExpression : Node
    {
        private readonly UnaryOp op;
        private readonly Node operand;

        public UnaryOp Op => op;
        public Node Operand => operand;
    }

    public class Parenthesis : Node
    {
        private readonly Node inner;

        private Parenthesis(string name_, Type type_, string value_) : base(name_, type_, value_) {}

        public Node Inner => inner;
    }
}
