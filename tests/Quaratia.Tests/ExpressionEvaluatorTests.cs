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

        private class Scope : wqp6.OqpR
        {
            public UqpC.AqpD GetVarByName(string name) => name == "total" ? new Variable() : null;
        }

        private class Variable : UqpC.AqpD
        {
            public bool zLCj() => false;
        }

        // A name is bound through the scope stack: a known one builds a node, an unknown one the binder's V107 error.
        [Fact]
        public void NamesBindThroughTheScopeStack()
        {
            uqp8.kqp4.Hqp2(new Scope());
            try
            {
                Assert.IsNotType<bLrD.BLr7>(Quaratia_StringFunctionsEvaluator.ParseAndEval("total + 1"));
                Assert.Contains("V107", Quaratia_StringFunctionsEvaluator.ParseAndEval("abc").ToString());
            }
            finally
            {
                uqp8.kqp4.Hqp2(null);
            }
        }
    }
}
