namespace LxyZ
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using YxyQ;
    using Quaratia.StringFunctionsParser;

    /// <summary>
    /// Function call token: a target, the called function and its arguments (the twin of the
    /// readable Quaratia.StringFunctionsParser.Tree.Function). The arguments are copied at
    /// construction.
    /// </summary>
    public class cxy4 : Token
    {
        private readonly Token target;
        private readonly xxyL.TypedToken function;
        private readonly List<Token> args;

        public cxy4(string name, Type type, string value, Token target, xxyL.TypedToken function, IEnumerable<Token> args) : base(name, type, value)
        {
            this.target = target;
            this.function = function;
            this.args = args.ToList();
        }

        [SpecialName]
        public Token xBXc()
        {
            return target;
        }

        [SpecialName]
        public xxyL.TypedToken fBXS()
        {
            return function;
        }

        [SpecialName]
        public IEnumerable<Token> LBXU()
        {
            return args;
        }
    }
}
