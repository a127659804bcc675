/*
 * Defines a token that exposes an inner token through GetInner. Its only constructor is private,
 * so instances can be created only from inside this class.
 */
namespace oxyC
{
    using System.Runtime.CompilerServices;
    using YxyQ;
	using Quaratia.StringFunctionsParser;

    public class WrapperToken : Token
    {
        private readonly Token inner;
        private WrapperToken(string name, Type type, string value) : base(name, type, value)
        { }

        [SpecialName]
        public Token GetInner()
        {
            return inner;
        }

    }
}
