using Xunit;

namespace Quaratia.Tests
{
    // Expressions (build C's converter, StringFunctions.ExpressionConverter): a plain name is bound
    // through the variable tables, a known one builds a token, an unknown one the binder's V107 error.
    public class ExpressionConverterNameTests
    {
        private class Table : HxbR.mxb6
        {
            public VxbZ.vxb4 GetVarByName(string name) => name == "total" ? new Variable() : null;
        }

        private class Variable : VxbZ.vxb4
        {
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
    }
}
