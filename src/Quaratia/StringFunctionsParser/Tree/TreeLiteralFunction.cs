/*
 * Call nodes: a Function pairs a target node and an Oper with its argument nodes, and an Oper is a
 * node carrying the return type it produces, which is Unknown unless one is given.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quaratia.StringFunctionsParser.Tree
{
    public class Function : Node
    {
        private readonly Node node;
        private readonly Oper oper;
        private IEnumerable<Node> args;

        public Function(string name_, Type type_, string value_, Node node_, Oper oper_,
            IEnumerable<Node> args_) : base(name_, type_, value_)
        {
            node = node_;
            oper = oper_;
            SetArgs(args_);
        }

        public Node Target => node;
        public Oper Oper => oper;
        public IEnumerable<Node> Args => args;

        /// <summary>
        /// ToList copies the arguments once, so a lazy or later-changed sequence passed in cannot
        /// alter Args; a null sequence throws ArgumentNullException.
        /// </summary>
        private void SetArgs(IEnumerable<Node> args_) { args = args_.ToList(); }
    }

    public class Oper : Node
    {
        private readonly Type returnType;

        public Oper(string name_, Type type_, string value_, Type returnType_ = Type.Unknown) : base(name_, type_, value_)
        {
            returnType = returnType_;
        }

        public Type ReturnType => returnType;
    }
}
