using Xunit;
using ExprType = Quaratia.StringFunctionsParser.Type;

namespace Quaratia.Tests
{
    // Expressions, functions: a method call binds to the built-in function table whatever the name's
    // case and takes the function's type; a name the table lacks makes an error node.
    public class ExpressionFunctionBindingTests
    {
        [Fact]
        public void AKnownFunctionBindsIgnoringCaseAndAnUnknownOneIsAnError()
        {
            Assert.Equal(ExprType.String, Quaratia_StringFunctionsEvaluator.ParseAndEval("\"abc\".ToUpperCase()").Type);
            Assert.Equal(ExprType.Error, Quaratia_StringFunctionsEvaluator.ParseAndEval("\"abc\".noSuchFunction()").Type);
        }
    }
}
