namespace bxya
{
    using YxyQ;
    using Quaratia.StringFunctionsParser;

    /// <summary>
    /// Global variable token; its value is its script name and its type starts as Unknown (the
    /// twin of the readable Quaratia.StringFunctionsParser.Tree.Variable).
    /// </summary>
    public class kxyu : Token
    {
        public kxyu(string name) : base(name, Type.Unknown, name)
        {
        }
    }
}
