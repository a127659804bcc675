// Stand-in for the outside library FsLexYacc.Runtime (FSharp.Text.Parsing; no package registry
// here serves it), written from its callers in this project: every reduction of the generated
// expression parsers reads the values of its right-hand side with GetInput(i) (1-based) and some
// tag a node with InputEndPosition(i).
using FSharp.Text.Lexing;

namespace FSharp.Text.Parsing
{
    /// <summary>What a reduction sees of the symbols it reduces.</summary>
    public interface IParseState
    {
        /// <summary>The value of the i-th symbol of the rule's right-hand side, counted from 1.</summary>
        object GetInput(int index);

        /// <summary>Where the i-th symbol of the rule's right-hand side ends, counted from 1.</summary>
        Position InputEndPosition(int index);
    }
}
