using Xunit;
using ExprType = Quaratia.StringFunctionsParser.Type;

namespace Quaratia.Tests
{
    // Expressions: the evaluator builds a typed node from an expression's text, and an error node for bad text.
    public class ExpressionEvaluatorTests
    {
        [Fact]
        public void AFloatOperandMakesTheProductAFloatAndBadTextAnError()
        {
            Assert.Equal(ExprType.Float, Quaratia_StringFunctionsEvaluator.ParseAndEval("(1 + 2) * 3.5").Type);
            Assert.Equal(ExprType.Error, Quaratia_StringFunctionsEvaluator.ParseAndEval("1 +").Type);
        }
    }
}
