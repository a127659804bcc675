// Stand-in for the outside library FsLexYacc.Runtime (FSharp.Text.Parsing; no package registry
// here serves it), written from its callers in this project: each generated parser hands its
// Tables a parse-error function over this type, which the engine calls on a syntax error before it
// tries to recover.
using Microsoft.FSharp.Core;

namespace FSharp.Text.Parsing
{
    /// <summary>What the parser knew when it met a syntax error.</summary>
    public class ParseErrorContext<TToken>
    {
        internal ParseErrorContext(IParseState parseState, FSharpOption<TToken> currentToken, string message)
        {
            ParseState = parseState;
            CurrentToken = currentToken;
            Message = message;
        }

        public IParseState ParseState { get; }

        /// <summary>The token the parser could not take, or None at the end of the input.</summary>
        public FSharpOption<TToken> CurrentToken { get; }

        public string Message { get; }
    }
}
