namespace oxyC
{
    using System.Runtime.CompilerServices;
    using YxyQ;
	using Quaratia.StringFunctionsParser;

    /// <summary>
    /// Holds an inner token (a bracketed group), set by the public constructor.
    /// </summary>
    public class WrapperToken : Token
    {
        private readonly Token inner;
        /// <summary>
        /// Private constructor; from outside this class instances come through the public one below.
        /// </summary>
        private WrapperToken(string name, Type type, string value) : base(name, type, value)
        { }

        public WrapperToken(Token inner) : base(inner.Name, inner.Type, inner.Value)
        {
            this.inner = inner;
        }

        [SpecialName]
        public Token GetInner()
        {
            return inner;
        }

    }
}
