using System.Collections.Generic;
using FSharp.Text.Lexing;
using Microsoft.FSharp.Core;
using Xunit;
using Token = QrPV.XrPK.WrPx;

namespace Quaratia.Tests
{
    // Expressions (build B's F# parser, QrPV.XrPK.start): a minus, a not and a bracket each build
    // their own node, as build A's parser and evaluator read them (grouping 7, not 8, minus 9).
    public class ExpressionParserUnaryTests
    {
        private static int RootTag(params Token[] tokens)
        {
            var queue = new Queue<Token>(tokens);
            var lexer = FSharpFunc<LexBuffer<char>, Token>.FromConverter(_ => queue.Dequeue());
            return QrPV.XrPK.start(lexer, LexBuffer<char>.FromChars(new char[0])).KIHs;
        }

        [Fact]
        public void MinusNotAndBracketBuildTheirOwnNodes()
        {
            Assert.Equal(9, RootTag(Token.MINUS, Token.NewConstInt(1), Token.EOF));
            Assert.Equal(8, RootTag(Token.NOT, Token.NewConstBool(true), Token.EOF));
            Assert.Equal(7, RootTag(Token.LPAREN, Token.NewConstInt(1), Token.RPAREN, Token.EOF));
        }
    }
}
