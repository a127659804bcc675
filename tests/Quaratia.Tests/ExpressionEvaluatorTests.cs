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

        // Brackets group and a minus negates: the parser's bracket rule builds case 7 and its minus case 9 (the readable
        // Expr names them the other way round), and the evaluator reads case 7 as a group, case 9 as the minus operator.
        [Fact]
        public void BracketsGroupAndAMinusNegates()
        {
            Assert.IsType<OLrr.ALrx>(Quaratia_StringFunctionsEvaluator.ParseAndEval("(1)"));
            Assert.IsType<mLrZ.LLrX>(Quaratia_StringFunctionsEvaluator.ParseAndEval("-1"));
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
