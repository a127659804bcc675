using Xunit;

namespace Quaratia.Tests
{
    // Expressions (build C's converter, StringFunctions.ExpressionConverter): a plain name is bound
    // through the variable tables, a known one builds a token, an unknown one the binder's V107 error.
    public class ExpressionConverterNameTests
    {
        private class Table : HxbR.mxb6
        {
            public VxbZ.vxb4 GetVarByName(string name) => name == "total" || name == "broken" ? new Variable { Error = name == "broken" } : null;
        }

        private class Variable : VxbZ.vxb4
        {
            public bool Error;

            public bool HasError() => Error;
        }

        [Fact]
        public void NamesBindThroughTheVariableTables()
        {
            StringFunctions.ExpressionConverter.SetState(new Table());
            try
            {
                Assert.IsNotType<sxyK.UnknownToken>(StringFunctions.ExpressionConverter.ParseExpression("total + 1"));
                Assert.Equal("V107", StringFunctions.ExpressionConverter.ParseExpression("abc").Value);
            }
            finally
            {
                StringFunctions.ExpressionConverter.SetState(null);
            }
        }

        // A name bound to a variable in error is the binder's V107 error too, as A's first-commit NLr6.nLrR.zLr4 binds it.
        [Fact]
        public void ANameOfAVariableInErrorBindsToV107()
        {
            StringFunctions.ExpressionConverter.SetState(new Table());
            try
            {
                Assert.Equal("V107", StringFunctions.ExpressionConverter.ParseExpression("broken").Value);
            }
            finally
            {
                StringFunctions.ExpressionConverter.SetState(null);
            }
        }
    }
}
