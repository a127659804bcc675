// The data holder of build A's expression lexer tables (ExpressionLexing.Lexer reads them), in
// the shape of the parser tables' holder CqRo.pqRh. The generated table contents are not in the
// tree, in any build: until they are supplied, Lexer.token cannot run.
using System.Diagnostics;
using FSharp.Text.Lexing;

namespace KqZE
{
    internal abstract class JqZG
    {
        /// <summary>Transition rows, one a state.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ushort[][] mqZw;

        /// <summary>The rule each state accepts.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ushort[] vqZt;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly UnicodeTables JqZd;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int KqZm;
    }
}
