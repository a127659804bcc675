using System.Collections.Generic;
using FSharp.Text.Lexing;
using Microsoft.FSharp.Core;
using QrPV;
using Xunit;

namespace Quaratia.Tests
{
    // Build B's expressions: the parser turns a plain name into a reference node, which the evaluator binds by name.
    public class ExpressionParserBuildBTests
    {
        [Fact]
        public void APlainNameIsAReference()
        {
            // Build B's lexer is not in the tree, so the parser gets the tokens a lexer gives for "width":
            // the name token (tag 24, build A's IDENTIFIER) and the end.
            var tokens = new Queue<XrPK.WrPx>(new[] { XrPK.WrPx.NewConstPath("width"), XrPK.WrPx.EOF });
            var node = XrPK.start<char>(
                FSharpFunc<LexBuffer<char>, XrPK.WrPx>.FromConverter(_ => tokens.Dequeue()),
                LexBuffer<char>.FromChars("width".ToCharArray()));

            Assert.Equal("width", Assert.IsType<rrsS.Ursn.brsg.lrsv>(node).hIVT);
        }
    }
}
