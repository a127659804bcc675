namespace pxyR
{
    using System.Runtime.CompilerServices;
    using YxyQ;
    using Quaratia.StringFunctionsParser;

    /// <summary>
    /// Member access token: a target and the member read from it (the twin of the readable
    /// Quaratia.StringFunctionsParser.Tree.Property).
    /// </summary>
    public class sxy6 : Token
    {
        private readonly Token target;
        private readonly xxyL.TypedToken member;

        public sxy6(string name, Type type, string value, Token target, xxyL.TypedToken member) : base(name, type, value)
        {
            this.target = target;
            this.member = member;
        }

        [SpecialName]
        public Token kBXA()
        {
            return target;
        }

        [SpecialName]
        public xxyL.TypedToken wBXL()
        {
            return member;
        }
    }
}
