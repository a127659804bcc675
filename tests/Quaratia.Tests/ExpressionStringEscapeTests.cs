using Xunit;
using ExprType = Quaratia.StringFunctionsParser.Type;

namespace Quaratia.Tests
{
    // Expressions: a string literal may hold an escaped quote of its own kind; the lexer keeps it
    // in the string and the node builder resolves the escape (builds A and C alike).
    public class ExpressionStringEscapeTests
    {
        [Fact]
        public void AnEscapedQuoteStaysInTheString()
        {
            eLxi.mLxb a = Quaratia_StringFunctionsEvaluator.ParseAndEval("\"say \\\"hi\\\"\"");
            Assert.Equal(ExprType.String, a.Type);
            Assert.Equal("say \"hi\"", a.Value);

            YxyQ.Token c = StringFunctions.ExpressionConverter.ParseExpression("'it\\'s'");
            Assert.Equal(ExprType.String, c.Type);
            Assert.Equal("it's", c.Value);
        }
    }
}
