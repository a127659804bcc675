using FSharp.Text.Lexing;
using Microsoft.FSharp.Core;
using Xunit;
using Expr = Expressions.Ast.Expr;

namespace Quaratia.Tests
{
    // Expressions: the lexer and parser turn an expression's text into its syntax tree.
    public class ExpressionParserTests
    {
        private static Expr Parse(string text)
        {
            return mqZo.TqZh.start<char>(
                FSharpFunc<LexBuffer<char>, mqZo.TqZh.wqST>.FromConverter(ExpressionLexing.Lexer.token),
                LexBuffer<char>.FromChars(text.ToCharArray()));
        }

        [Fact]
        public void MultiplicationBindsTighterThanAddition()
        {
            var sum = Assert.IsType<Expr.Add>(Parse("1 + 2 * 3"));
            Assert.Equal(1, Assert.IsType<Expr.IntegerLiteral>(sum.Left).Item);
            var product = Assert.IsType<Expr.Multiply>(sum.Right);
            Assert.Equal(3, Assert.IsType<Expr.IntegerLiteral>(product.Right).Item);
        }
    }
}
