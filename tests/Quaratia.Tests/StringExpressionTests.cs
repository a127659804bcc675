using Xunit;

namespace Quaratia.Tests
{
    // Build C's string expressions: text inside [[ ]] is lexed, parsed and turned into operator and
    // value tokens that the writer and evaluator walk.
    public class StringExpressionTests
    {
        [Fact]
        public void MultiplicationBindsTighterThanAdditionAndKeepsItsOperands()
        {
            var sum = Assert.IsType<yxyy.OperatorToken>(StringFunctions.ExpressionConverter.ParseExpression("1 + 2 * 3"));
            Assert.Equal("1", Assert.IsType<Exyq.fxy7>(sum.GetLeft()).Value);
            var product = Assert.IsType<yxyy.OperatorToken>(sum.GetRight());
            Assert.Equal("3", Assert.IsType<Exyq.fxy7>(product.GetRight()).Value);
        }

        [Fact]
        public void BadTextGivesAnErrorToken()
        {
            Assert.IsNotType<yxyy.OperatorToken>(StringFunctions.ExpressionConverter.ParseExpression("1 +"));
        }
    }
}
